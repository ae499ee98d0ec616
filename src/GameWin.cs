/*
 * Runs the level-complete screen. OnEnable grades the round into one to three stars from the tally
 * the level type uses, records unlock, star and high-score progress in PlayerPrefs and plays the
 * matching win sound. Start, which Unity calls afterwards, sets the button sprite, counts wins and
 * logs events through the Facebook SDK. The animations form one iTween chain: the character fade
 * ends in beginAnimationWin, and each star drop's oncomplete advances the shared index i and
 * reruns starAnim until i reaches the grade. Then animText counts up coins and hands over to
 * animRunValues, whose end cancels the sparkle loop.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;


public class GameWin : MonoBehaviour {
	[SerializeField]
	private Text txtCoins;
	[SerializeField]
	private Text txtXP;
	[SerializeField]
	private Image[] imgStar;
	[SerializeField]
	private Image bonText;
	[SerializeField]
	private GameObject particalStar;
	[SerializeField]
	private GameObject coinIcon;
	[SerializeField]
	private GameObject XPicon;
	[SerializeField]
	private GameObject character;
	[SerializeField]
	private GameObject coinRound;
	[SerializeField]
	private GameObject xpRound;
	[SerializeField]
	private GameObject littleStar;
	[SerializeField]
	private GameObject btnGreat;

	/// <summary>
	/// Counts stars already dropped; only oncomplete increments it.
	/// </summary>
	private int i;
	/// <summary>
	/// Holds the grade from 1 to 3, set in OnEnable. If isFinish matches no case, it keeps its
	/// earlier value, which is 0 on the first enable.
	/// </summary>
	private int star;

	 
	private int score;
	/// <summary>
	/// Target of the second counter, hearts or gems. On coin-graded levels it is not set and that
	/// counter's panel is hidden.
	/// </summary>
	private int numberScore;
	public GameObject fireWorkAnimation;


	void OnEnable() {
		BackgroudMusic.Intance.PauseMusic ();
		btnGreat.SetActive (false);
		fireWorkAnimation.SetActive (true);
		iTween.MoveFrom (character,iTween.Hash("x",character.transform.position.x+5f,"time",1f));
		iTween.ScaleFrom (character,iTween.Hash("scale",Vector3.one*5f,"time",1f));
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0, "to", 1, "time",0.7, "onupdate", "changeAlphaVal", 
			"onupdatetarget", this.gameObject,"oncomplete", "beginAnimationWin", "oncompletetarget", this.gameObject));
		
		InvokeRepeating("sparkleStar",1f,1.5f);
		Immortal.instance.MuteSound();
		// Example: with STAR2 100 and STAR3 200, a tally of 99 gives one star, 150 gives two and
		// 200 gives three.
		switch (GameSetting.isFinish)
		{
		case 1:
		case 2:
		case 5:
		case 6:
		case 7:
		case 8:
		case 9:
		case 11://Level 1,2,5,6,7,8,9,11 create money by coins
			score = GameSetting.Current_Coins;
			this.XPicon.transform.parent.gameObject.SetActive(false);
			//Star
			if(GameSetting.Current_Coins < GameSetting.STAR2)
			{			
				star = 1;
			}
			else if(GameSetting.Current_Coins >= GameSetting.STAR3)
			{
				star = 3;
			}
			else
			{				
				star = 2;
			}    
			break;
		case 3:
		case 10:
		case 13:
		case 15://Level 3,10,13,15 create money by heart (serve the customer)
			score = GameSetting.Current_Coins;
			numberScore = GameSetting.Current_Heart;
			this.XPicon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/heart");
			txtXP.text = GameSetting.Current_Heart.ToString();
			//Star
			if(GameSetting.Current_Heart < GameSetting.STAR2)
			{			
				star = 1;
			}
			else if(GameSetting.Current_Heart >= GameSetting.STAR3)
			{
				star = 3;
			}
			else
			{				
				star = 2;
			}    
			break;
		case 4:
		case 12:
		case 14:
			//Star
			score = GameSetting.Current_Coins;
			numberScore = GameSetting.Current_Gems;
			this.XPicon.GetComponent<Image>().sprite = Resources.Load<Sprite>("Icon/dish-spoon");
			txtXP.text = GameSetting.Current_Gems.ToString();
			if(GameSetting.Current_Gems < GameSetting.STAR2)
			{
				
				star = 1;
			}
			else if(GameSetting.Current_Gems >= GameSetting.STAR3)
			{
				star = 3;
			}
			else
			{
				star = 2;
			}
			break;//Level 4,12,14 create money by gem (magical spoon)
		}

		if (GameSetting.isTestGame) {
			star = 3;
		}

		// A level with no stored grade reads 0, so any grade beats it.
		int storedStar = PlayerPrefs.GetInt("numberStar" + GameSetting.Num_Levels);
		int level = GameSetting.Num_Levels + 1;
		// Levels is the highest unlocked level. Winning index 3 with Levels 3 gives level 4, which
		// unlocks it and stores the grade; winning index 2 gives 3, not above 3, so it counts as a
		// replay.
		if(level > PlayerPrefsX.GetInt("Levels", 1)){
			PlayerPrefs.SetInt("Levels", level);
			if(star > storedStar)
			{
				PlayerPrefs.SetInt("numberStar"+ GameSetting.Num_Levels, star);
			}
			PlayerPrefsX.SetBool("openNewLevel", true);
			PlayerPrefs.Save(); //Unlock level moi
		}
		else if(star > GameSetting.STAR && star > storedStar)
		{
			// On a replay the grade is stored only when it beats both GameSetting.STAR and the
			// stored grade.
			PlayerPrefs.SetInt("numberStar" + GameSetting.Num_Levels, star);
		}

		// The high score is the coin total on every level type, not the tally used for grading.
		if (score > PlayerPrefsX.GetInt ("highScoreLevel" + GameSetting.Num_Levels, 0)) {
			PlayerPrefs.SetInt ("highScoreLevel" + GameSetting.Num_Levels, score);
		}
		GameManage.instance._StateGame = true;
		SoundGameWin ();

	}

	// Use this for initialization
	void Start () {
		StartCoroutine (ActiveBtnGreat());

		if (star < 3) {
			btnGreat.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GameWin/good-btn");
		} else {
			btnGreat.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("GameWin/button-great");
		}
		GameConstan.IsGameWin = true;
		if(GameSetting._gameState == GameSetting.GameState.isPlaying)
		{
			GameSetting._gameState = GameSetting.GameState.isGameover;
		}
		// IndextGameWin counts wins across sessions and is passed to showRateCouter, except on
		// level index 30.
		int win = PlayerPrefs.GetInt ("IndextGameWin") + 1;
		PlayerPrefs.SetInt ("IndextGameWin", win);
		PlayerPrefs.Save ();
		if(GameSetting.Num_Levels != 30)
		{

			try {
				// Swallowing UnassignedReferenceException keeps a missing reference from stopping
				// the event logging below.
				GameManage.instance.showRateCouter(PlayerPrefs.GetInt ("IndextGameWin"));
			}catch(UnassignedReferenceException){}
		}

		//Send log complete level
		Dictionary<string, object> dic = new Dictionary<string, object> ();
		dic ["win_level"] = GameSetting.Num_Levels;
		FB.LogAppEvent ("win_level", GameSetting.Num_Levels, dic);

		Dictionary<string, object> dic1 = new Dictionary<string, object> ();
		dic1 ["Number_star_level"] = star;
		FB.LogAppEvent ("Number_star_level", GameSetting.Num_Levels, dic1);


	}

	private void sparkleStar()
	{
		// After a 0.5 s delay the star grows to 1.5 and then shrinks to 0.5 over 0.625 s each
		// while turning once. The cycle lasts 1.75 s, a little longer than the 1.5 s repeat.
		float time = 1.25f;
		iTween.RotateBy(littleStar,iTween.Hash("delay",0.5f,"z",1,"time",time,"easetype",iTween.EaseType.easeInOutSine));
		iTween.ScaleTo(littleStar,iTween.Hash("delay",0.5f,"scale",Vector3.one*1.5f,"time",time/2,"easetype",iTween.EaseType.easeInOutSine));
		iTween.ScaleTo(littleStar,iTween.Hash("delay",0.5f + time/2,"scale",Vector3.one*0.5f,"time",time/2,"easetype",iTween.EaseType.easeInOutSine));
	}

	private void beginAnimationWin(){
		// Drops the earned stars; with none earned the coin and counter animation starts at once.
		StartCoroutine(this.starAnim(star));
	}

	void changeAlphaVal (float a) {
		character.GetComponent<Image>().color = new Color (1, 1, 1, a);
	}

	void onCompletedAnim() {
		CancelInvoke();
	}

	void animText()
	{
		bonText.gameObject.SetActive(true);
		bonText.transform.localScale = Vector3.one * 0.7f;
		iTween.ScaleTo(bonText.gameObject,iTween.Hash("scale",Vector3.one*1.5f,"time",0.5f));
		iTween.ScaleTo(bonText.gameObject,iTween.Hash("delay",0.7f,"scale",Vector3.one * 1f,"time",0.5f));

		coinRound.SetActive(true);
		iTween.ScaleFrom(coinRound,iTween.Hash("scale",Vector3.zero,"time",0.5f));
		
		coinIcon.SetActive(true);
		iTween.MoveFrom(coinIcon,iTween.Hash("position",Vector3.zero,"time",1.0f,"easetype",iTween.EaseType.easeInOutSine));
		iTween.ScaleFrom(coinIcon,iTween.Hash("scale",Vector3.one * 0.1f,"time",1.0f,"easetype",iTween.EaseType.easeInOutSine));
		iTween.RotateBy(coinIcon,iTween.Hash("z",2,"time",1.0f,"easetype",iTween.EaseType.easeInOutSine));

		txtCoins.gameObject.SetActive(true);

		// The count-up runs from 0 to the coin total over 1 s, and its completion starts the
		// second counter.
		score = GameSetting.Current_Coins;
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0, "to", score, "time", 1f, "onupdate", "changeValCoinTxt", 
			"onupdatetarget", this.gameObject,"oncomplete", "animRunValues", "oncompletetarget", this.gameObject));

	} 

	private void animRunValues()
	{
		xpRound.SetActive(true);
		iTween.ScaleFrom(xpRound,iTween.Hash("scale",Vector3.zero,"time",0.5f));
		
		XPicon.SetActive(true);
		iTween.MoveFrom(XPicon,iTween.Hash("position",Vector3.zero,"time",1.0f,"easetype",iTween.EaseType.easeInOutSine));
		iTween.ScaleFrom(XPicon,iTween.Hash("scale",Vector3.one * 0.1f,"time",1.0f,"easetype",iTween.EaseType.easeInOutSine));
		iTween.RotateBy(XPicon,iTween.Hash("z",2,"time",1.0f,"easetype",iTween.EaseType.easeInOutSine));

		txtXP.gameObject.SetActive(true);

		// This counter also runs on coin-graded levels, where its panel is hidden.
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0, "to", numberScore, "time", 1f, "onupdate", "changeValXPTxt", 
			"onupdatetarget", this.gameObject,"oncomplete", "onCompletedAnim", "oncompletetarget", this.gameObject));
	}

	void changeValCoinTxt (int val) {
		txtCoins.text = "+"+val.ToString();
	}

	void changeValXPTxt (int val) {
		txtXP.text = val.ToString();
	}

	IEnumerator starAnim(int numStar)
	{
		float time = 0.25f;
		// Trace for two stars: with i at 0, star 0 drops, and oncomplete makes i 1 and reruns;
		// star 1 drops and i becomes 2. The third run sees i equal to the grade, starts animText
		// and drops nothing.
		if(i == numStar)
		{
			animText();
		}
		yield return new WaitForSeconds(0.35f);

		int right = 1;
		if(Random.Range(0,2) == 0)
			right = -1;
		Hashtable hash = new Hashtable();
		hash.Add("stars",numStar);
		if(i < numStar)
		{
			// Each star slot's first child is the filled star, revealed and dropped from 130 local
			// units above its resting place.
			Transform trans = imgStar[i].transform.GetChild(0);
			trans.gameObject.SetActive(true);
			iTween.MoveFrom(trans.gameObject,iTween.Hash("y",trans.localPosition.y + 130f,"islocal",true,"time",time,"easetype",iTween.EaseType.easeInOutSine,"oncomplete","oncomplete","oncompleteparams",hash,"oncompletetarget",this.gameObject));
			iTween.RotateBy(trans.gameObject,iTween.Hash("z",2 * right,"time",time,"easetype",iTween.EaseType.easeInOutSine));
		}
	}

	IEnumerator ActiveBtnGreat(){
		// Start runs after OnEnable has set star, so a three-star win waits 3.2 s and other grades
		// 2.7 s.
		if (star == 3) {
			yield return new WaitForSeconds (3.2f);
		} else {
			yield return new WaitForSeconds (2.7f);
		}
		btnGreat.SetActive (true);
	}

	void oncomplete(object obj)
	{
		Hashtable hash = (Hashtable)obj;
		int val = (int)hash["stars"];

		i++;
		GameObject particle = Instantiate(particalStar);
		// After the increment, i - 1 is the star that just landed, so the burst appears on it.
		particle.transform.position = imgStar[i-1].transform.position;
		StartCoroutine(starAnim(star));
	}

	private void SoundGameWin(){
		AudioSource audioSourceWin = this.gameObject.AddComponent<AudioSource>();
		// Any grade other than 1 or 2, including 0, plays the three-star clip, at the volume in
		// SettingSoundMusic.volumSound.
		if(star == 1){
			audioSourceWin.clip = Resources.Load("Music/gamewin_1")as AudioClip;
		}
		else if(star == 2){
			audioSourceWin.clip = Resources.Load("Music/gamewin_2")as AudioClip;
		}
		else
			audioSourceWin.clip = Resources.Load("Music/gamewin_3")as AudioClip;

		audioSourceWin.loop = false;
		audioSourceWin.volume = SettingSoundMusic.volumSound;
		audioSourceWin.Play();
	}
}

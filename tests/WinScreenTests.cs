/*
 * Plays wins on chosen levels with STAR2 at 10 and STAR3 at 20 and checks the stored stars, high
 * scores, unlocks, the win counter, the logged events and the win screen's animation. Tests that
 * pass one prefs file carry its saved values from one win to the next.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WinScreenTests
{
	[Fact]
	public void CoinLevelStoresItsStars()
	{
		// 15 coins is at least STAR2 (10) but under STAR3 (20), so level 5 earns 2 stars.
		Play.Win(5, coins: 15);
		Assert.Equal(2, PlayerPrefs.GetInt("numberStar5"));
	}

	[Fact]
	public void HeartAndGemLevelsRateByTheirCounterTestGameGivesThreeAndAnUnknownLevelNone()
	{
		// Level 3 rates its 9 hearts, not the 100 coins, giving 1 star; 20 hearts on level 15 give
		// 3, and 10 gems on level 4 give 2.
		Play.Win(3, coins: 100, hearts: 9);
		Assert.Equal(1, PlayerPrefs.GetInt("numberStar3"));
		Play.Win(15, coins: 0, hearts: 20);
		Assert.Equal(3, PlayerPrefs.GetInt("numberStar15"));
		Play.Win(4, coins: 100, gems: 10);
		Assert.Equal(2, PlayerPrefs.GetInt("numberStar4"));
		Play.Level(12, coins: 0);
		GameSetting.isTestGame = true;
		Play.Win();
		Assert.Equal(3, PlayerPrefs.GetInt("numberStar12"));
		// Level 16 has no rating, so it stores and lights no stars, yet it still shows the coins
		// won.
		Level unknown = Play.Win(16, coins: 100);
		Assert.Contains("Number_star_level=0", Play.output.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("numberStar16"));
		Assert.DoesNotContain(unknown.stars, star => star.transform.GetChild(0).gameObject.activeSelf);
		Assert.Equal("+100", unknown.coins.text);
		Assert.True(Engine.time < 10);
	}

	[Fact]
	public void FirstWinUnlocksTheNextLevelAndAReplayRaisesStarsOnlyPastStarAndTheStoredOnes()
	{
		string prefs = Path.GetTempFileName();
		Play.Win(5, coins: 15, prefs: prefs);
		Assert.Equal(6, PlayerPrefs.GetInt("Levels"));
		Assert.Equal(1, PlayerPrefs.GetInt("openNewLevel"));
		// A replay with 5 coins keeps the stored 2 stars and the high score of 15 instead of
		// lowering them.
		Play.Win(5, coins: 5, prefs: prefs);
		Assert.Equal(2, PlayerPrefs.GetInt("numberStar5"));
		Assert.Equal(15, PlayerPrefs.GetInt("highScoreLevel5"));
		Play.Level(5, coins: 25, prefs: prefs);
		// With STAR at 3, the 3-star result is not above it, so the stars stay 2 even though the
		// high score rises to 25; the next replay resets STAR to 0 and stores 3.
		GameSetting.STAR = 3;
		Play.Win();
		Assert.Equal(2, PlayerPrefs.GetInt("numberStar5"));
		Assert.Equal(25, PlayerPrefs.GetInt("highScoreLevel5"));
		Play.Win(5, coins: 25, prefs: prefs);
		Assert.Equal(3, PlayerPrefs.GetInt("numberStar5"));
		Assert.Equal(6, PlayerPrefs.GetInt("Levels"));
	}

	[Fact]
	public void EndOfRoundCountsTheWinAsksForARatingOnEveryThirdButOnLevel30AndLogsIt()
	{
		string prefs = Path.GetTempFileName();
		// The counter starts at 2, so this win makes it 3, the third win, which brings up the
		// rating dialog; rewriting the file repeats this on level 30, which still counts the win
		// but shows no dialog.
		File.WriteAllText(prefs, "IndextGameWin\t2\n");
		Play.Win(5, coins: 15, prefs: prefs);
		Assert.Equal(3, PlayerPrefs.GetInt("IndextGameWin"));
		Assert.Contains("Dialog \"Rate us\"", Play.output.ToString());
		Assert.Equal(GameSetting.GameState.isGameover, GameSetting._gameState);
		Assert.True(GameConstan.IsGameWin);
		Assert.Contains("FB event win_level 5 {win_level=5}", Play.output.ToString());
		Assert.Contains("FB event Number_star_level 5 {Number_star_level=2}", Play.output.ToString());
		File.WriteAllText(prefs, "IndextGameWin\t2\n");
		Play.Win(30, coins: 15, prefs: prefs);
		Assert.Equal(3, PlayerPrefs.GetInt("IndextGameWin"));
		Assert.DoesNotContain("Rate us", Play.output.ToString());
	}

	[Fact]
	public void AnimationDropsAStarPerStarCountsUpAndShowsTheButtonAfterItsDelay()
	{
		Level level = Play.Level(5, coins: 15);
		GameManage.instance.GameWin();
		Engine.Run(1);
		Assert.False(level.button.activeSelf);
		Assert.False(BackgroudMusic.Intance.GetComponent<AudioSource>().isPlaying);
		Assert.True(Immortal.instance.GetComponent<AudioSource>().mute);
		Engine.Run(30);
		Assert.True(Engine.time < 10);
		// Two stars light the first two star children only, and a coin level hides the counter
		// panel and gets the good-btn sprite.
		Assert.Equal(new[] { true, true, false }, level.stars.Select(star => star.transform.GetChild(0).gameObject.activeSelf));
		Assert.Equal("+15", level.coins.text);
		Assert.False(level.counterPanel.activeInHierarchy);
		Assert.True(level.button.activeSelf);
		Assert.Equal("good-btn", level.button.GetComponent<Image>().sprite.name);
		Assert.Equal("gamewin_2", level.win.GetComponent<AudioSource>().clip.name);

		// 25 gems on level 4 reach STAR3, so all three stars light up, the gem counter shows 25
		// and the button takes the great sprite.
		level = Play.Win(4, coins: 30, gems: 25);
		Assert.True(level.stars.All(star => star.transform.GetChild(0).gameObject.activeSelf));
		Assert.Equal("+30", level.coins.text);
		Assert.True(level.counter.gameObject.activeInHierarchy);
		Assert.Equal("25", level.counter.text);
		Assert.Equal("button-great", level.button.GetComponent<Image>().sprite.name);
	}
}

using UnityEngine;

/// <summary>
/// Level manager. GameWin ends a won round by showing the win screen; showRateCouter asks for a
/// rating on every third win.
/// </summary>
public class GameManage : MonoBehaviour {
	public static GameManage instance;
	public GameObject _gameWin;
	public GameObject _gameLose;
	/// <summary>
	/// Set by the win screen once the round is won.
	/// </summary>
	public bool _StateGame;

	void Awake () {
		instance = this;
	}

	public void GameWin () {
		_gameWin.SetActive (true);
	}

	public void showRateCouter (int numberWin) {
		if (numberWin % 3 == 0) {
			GameSetting.customPopup ("Rate us", "Enjoying the game? Please rate it on the store.", "https://play.google.com/store/apps/details?id=com.example.foodcourt");
		}
	}
}

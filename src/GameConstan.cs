using UnityEngine;

/// <summary>
/// The player's coins, gems and hearts, kept in PlayerPrefs so that a purchase survives a restart.
/// GameSetting.PlayerCoins and PlayerGems follow the totals.
/// </summary>
public class GameConstan {
	public static bool IsGameWin;

	public static void AddCoin (int number) {
		GameSetting.PlayerCoins = Add ("PlayerCoins", GameSetting.PlayerCoins, number);
	}

	public static void AddGem (int number) {
		GameSetting.PlayerGems = Add ("PlayerGems", GameSetting.PlayerGems, number);
	}

	public static void AddHeart (int number) {
		Add ("PlayerHeart", 0, number);
	}

	static int Add (string key, int current, int number) {
		int total = PlayerPrefs.GetInt (key, current) + number;
		PlayerPrefs.SetInt (key, total);
		PlayerPrefs.Save ();
		return total;
	}
}

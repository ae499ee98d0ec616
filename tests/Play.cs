using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a new run that keeps its PlayerPrefs in a file of its own and its output in Play.output.</summary>
static class Play
{
	public static StringWriter output;

	public static void Run(string prefs = null)
	{
		Engine.Reset(prefs ?? Path.GetTempFileName());
		Console.SetOut(output = new StringWriter());
	}

	/// <summary>A level just finished with these counters; STAR2 is 10 and STAR3 is 20.</summary>
	public static Level Level(int level, int coins, int hearts = 0, int gems = 0, string prefs = null)
	{
		Run(prefs);
		GameSetting.isFinish = GameSetting.Num_Levels = level;
		GameSetting.Current_Coins = coins;
		GameSetting.Current_Heart = hearts;
		GameSetting.Current_Gems = gems;
		GameSetting.STAR = 0;
		GameSetting.STAR2 = 10;
		GameSetting.STAR3 = 20;
		GameSetting.isTestGame = false;
		GameSetting._gameState = GameSetting.GameState.isPlaying;
		GameSetting.PlayerCoins = 0;
		GameSetting.PlayerGems = 3;
		return new Level();
	}

	/// <summary>Ends the round as won and plays the win screen to its end.</summary>
	public static void Win()
	{
		GameManage.instance.GameWin();
		Engine.Run(30);
	}

	public static Level Win(int level, int coins, int hearts = 0, int gems = 0, string prefs = null)
	{
		Level played = Level(level, coins, hearts, gems, prefs);
		Win();
		return played;
	}
}

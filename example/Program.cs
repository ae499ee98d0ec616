// Ends one level as won, as Unity runs the game, and prints what the win screen shows and what was
// saved; then, when a button is named, presses it in its shop and prints what the shops show. The
// progress stays in PlayerPrefs.txt, so the same level run again is a replay.
using System;
using System.Linq;
using UnityEngine;

class Program
{
	static readonly string[] coinShopButtons = { "500Coins", "3000Coins", "6000Coins", "juniorpack", "masterpack", "sounspack" };
	static readonly string[] offerButtons = { "ButtonBuy", "btnBuyStarterPack" };

	static int Main(string[] args)
	{
		int[] n = new int[6];
		if (args.Length < 6 || args.Length > 7 || !Enumerable.Range(0, 6).All(i => int.TryParse(args[i], out n[i]))
			|| args.Length == 7 && !coinShopButtons.Concat(offerButtons).Contains(args[6]))
		{
			Console.WriteLine("usage: dotnet run --project example -- LEVEL COINS HEARTS GEMS STAR2 STAR3 [BUTTON]");
			Console.WriteLine("BUTTON: " + string.Join(" ", coinShopButtons) + " (coin shop), " + string.Join(" ", offerButtons) + " (offer)");
			return 1;
		}
		GameSetting.isFinish = GameSetting.Num_Levels = n[0];
		GameSetting.Current_Coins = n[1];
		GameSetting.Current_Heart = n[2];
		GameSetting.Current_Gems = n[3];
		GameSetting.STAR2 = n[4];
		GameSetting.STAR3 = n[5];
		Level level = new Level();
		GameManage.instance.GameWin();
		Engine.Run(30);

		Console.WriteLine("Stars: " + level.stars.Count(star => star.transform.GetChild(0).gameObject.activeSelf));
		Console.WriteLine("Coins: " + level.coins.text);
		Console.WriteLine("Second counter: " + (level.counterPanel.activeInHierarchy ? level.counter.text : "hidden"));
		Console.WriteLine("Button: " + level.button.GetComponent<UnityEngine.UI.Image>().sprite.name + (level.button.activeSelf ? "" : " (hidden)"));
		Console.WriteLine("Win sound: " + level.win.GetComponent<AudioSource>().clip.name);
		foreach (string key in new[] { "Levels", "numberStar" + n[0], "highScoreLevel" + n[0], "openNewLevel", "IndextGameWin" })
			Console.WriteLine(key + " = " + PlayerPrefs.GetInt(key));

		if (args.Length == 7)
		{
			level.Press(offerButtons.Contains(args[6]) ? level.offer : level.shop, args[6]);
			Engine.Run(5);
		}
		Console.WriteLine("Coin shop: " + string.Join(", ", level.shop.arrayPriceText.Select((price, i) => level.shop.arrayCurrencyText[i].text + " " + price.text)));
		Console.WriteLine("Offer: life " + level.offer.lifeCurrency.text + " " + level.offer.lifePrice.text + ", lives " + level.offer.numberLife.text
			+ ", starter pack " + level.offer.startPackPrice.text);
		Console.WriteLine("Player coins " + GameSetting.PlayerCoins + ", gems " + GameSetting.PlayerGems);
		return 0;
	}
}

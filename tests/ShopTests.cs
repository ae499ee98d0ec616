/*
 * Presses shop and offer buttons on a finished level and checks the prices shown, the coins and
 * gems credited, the saved purchase flags and the log lines. CatalogueStore.paid decides whether
 * the store answers a purchase as paid, and Engine.online decides whether the offer asks the store
 * at all.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
	/// <summary>
	/// Advances the engine by one after the press, so the purchase outcome has been handled by the
	/// time the asserts read it.
	/// </summary>
	static void Buy(Level level, MonoBehaviour shop, string button)
	{
		level.Press(shop, button);
		Engine.Run(1);
	}

	[Fact]
	public void ShopsShowThePricesKeptAtLaunch()
	{
		Level level = Play.Level(5, coins: 15);
		Assert.Equal(new[] { "0.99", "4.99", "9.99", "1.99", "2.99", "5.99", "19.99", "39.99", "69.99", "0.49", "2.49" }, GameSetting.localPriceArray);
		// The coin shop shows the entries at indexes 3 to 8 of localPriceArray, 1.99 through
		// 69.99, while the offer takes index 10 (2.49) for the life upgrade and index 9 (0.49) for
		// the starter pack.
		Assert.Equal(new[] { "1.99", "2.99", "5.99", "19.99", "39.99", "69.99" }, level.shop.arrayPriceText.Select(text => text.text));
		Assert.All(level.shop.arrayCurrencyText, text => Assert.Equal("USD", text.text));
		Assert.Equal("USD 2.49", level.offer.lifeCurrency.text + " " + level.offer.lifePrice.text);
		Assert.Equal("USD 0.49", level.offer.startPackPrice.text);
	}

	[Fact]
	public void AButtonAsksTheStoreAndAnUnpaidAnswerCreditsNothing()
	{
		Level level = Play.Level(5, coins: 15);
		// Without CatalogueStore.paid the store reports a failure, so neither the coins nor the
		// buyAnyThing flag change.
		Buy(level, level.shop, "500Coins");
		Assert.Contains("OnPurchaseFailed: FAIL. Product: 'com.ixvovo.foodcourt.2500coins'", Play.output.ToString());
		Assert.Equal(0, GameSetting.PlayerCoins);
		Assert.Equal(0, PlayerPrefs.GetInt("buyAnyThing"));
	}

	[Fact]
	public void PaidCoinShopPacksCreditWhatAddCoinGemGives()
	{
		Level level = Play.Level(5, coins: 15);
		CatalogueStore.paid = true;
		// Starting from 0 coins and 3 gems, the first pack gives 2500 coins, the junior pack 50000
		// coins and 500 gems (52500, 503), and the starter pack 4000 coins and 25 gems (56500,
		// 528).
		Buy(level, level.shop, "500Coins");
		Assert.Equal(2500, GameSetting.PlayerCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("buyAnyThing"));
		Assert.Contains("FB purchase 1 usd {mygame_packagename=com.ixvovo.foodcourt.2500coins}", Play.output.ToString());
		Buy(level, level.shop, "juniorpack");
		Assert.Equal(52500, GameSetting.PlayerCoins);
		Assert.Equal(503, GameSetting.PlayerGems);
		Buy(level, level.shop, "btnBuyStarterPack");
		Assert.Equal(56500, GameSetting.PlayerCoins);
		Assert.Equal(528, GameSetting.PlayerGems);
		Assert.Equal(1, PlayerPrefs.GetInt("is_buy_starter_pack"));
	}

	[Fact]
	public void LifeUpgradeAddsFiveHeartsHidesItsButtonAndRefreshesTheTopBar()
	{
		Level level = Play.Level(5, coins: 15);
		// The offer asks the store only when online, as the offline test below shows.
		Engine.online = true;
		CatalogueStore.paid = true;
		Buy(level, level.offer, "ButtonBuy");
		Assert.Equal("5", level.offer.numberLife.text);
		Assert.False(level.offer.buttonBuy.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("is_buy_life"));
		Assert.Equal(1, PlayerPrefs.GetInt("BoostShopHeart"));
		Assert.Equal("5", level.heartBar.text);
	}

	[Fact]
	public void OffersStarterPackClosesItAndGoesOnFromTheWinScreenOrFromTheLoseScreenToTheMap()
	{
		Level level = Play.Level(5, coins: 15);
		GameManage.instance.GameWin();
		Engine.online = true;
		CatalogueStore.paid = true;
		Buy(level, level.offer, "btnBuyStarterPack");
		Assert.Equal(4000, GameSetting.PlayerCoins);
		Assert.Equal(28, GameSetting.PlayerGems);
		Assert.Equal(1, PlayerPrefs.GetInt("is_buy_starter_pack"));
		// The closed offer tests false; with the win screen up the game stays on it, but behind
		// the lose screen it loads the map.
		Assert.False(level.offer);
		Assert.True(level.win.gameObject.activeInHierarchy);
		Assert.DoesNotContain("LoadScene", Play.output.ToString());

		level = Play.Level(5, coins: 15);
		level.lose.SetActive(true);
		Engine.online = true;
		CatalogueStore.paid = true;
		Buy(level, level.offer, "btnBuyStarterPack");
		Assert.Contains("LoadScene Map", Play.output.ToString());
	}

	[Fact]
	public void OfflineTheOfferShowsTheNoInternetPopupAndAsksNothing()
	{
		Level level = Play.Level(5, coins: 15);
		Engine.online = false;
		CatalogueStore.paid = true;
		Buy(level, level.offer, "ButtonBuy");
		Assert.Contains("Dialog \"No Internet Connection!\"", Play.output.ToString());
		Assert.DoesNotContain("Purchasing product id", Play.output.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("is_buy_life"));
	}

	[Fact]
	public void RestoreWorksOnApplePlatformsOnly()
	{
		Level level = Play.Level(5, coins: 15);
		level.shop.RestorePurchases();
		// The default platform refuses a restore; switching to iPhone lets it go on.
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Play.output.ToString());
		Application.platform = RuntimePlatform.IPhonePlayer;
		level.offer.RestorePurchases();
		Assert.Contains("RestorePurchases continuing: True", Play.output.ToString());
	}
}

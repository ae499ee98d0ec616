// The host's part of a level, as Unity loads its scene: the launch object first, then the level's
// objects with the children and inspector fields that the game's scripts use, both shops opened and
// the map's top bar. The win and lose screens wait, hidden, for GameManage.
using System.Reflection;
using Com.IXTETOR.Foodcourt;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Level
{
	public readonly GameWin win;
	public readonly Image[] stars = new Image[3];
	public readonly Text coins, counter, heartBar;
	public readonly GameObject counterPanel, button, lose;
	public readonly IAPManager shop;
	public readonly IAPManagerBuyLife offer;

	public Level()
	{
		Script<IAPLocalPrice>("Launch", null);
		Engine.Frame();
		Script<BackgroudMusic>("Music", null);
		Script<Immortal>("Immortal", null);
		Script<SoundManager>("SoundManager", null);

		GameObject screen = New("GameWin", null, false);
		GameObject coinPanel = New("CoinPanel", screen);
		counterPanel = New("XPPanel", screen);
		for (int i = 0; i < stars.Length; i++)
		{
			stars[i] = Add<Image>("Star" + i, screen);
			New("StarFull", stars[i].gameObject, false);
		}
		coins = Add<Text>("txtCoins", coinPanel, false);
		counter = Add<Text>("txtXP", counterPanel, false);
		button = Add<Image>("btnGreat", screen).gameObject;
		win = Script<GameWin>(screen, "txtCoins", coins, "txtXP", counter, "imgStar", stars, "bonText", Add<Image>("bonText", screen, false),
			"particalStar", New("StarParticle", null), "coinIcon", New("coinIcon", coinPanel, false), "XPicon", Add<Image>("XPicon", counterPanel, false).gameObject,
			"character", Add<Image>("Character", screen).gameObject, "coinRound", New("coinRound", coinPanel, false), "xpRound", New("xpRound", counterPanel, false),
			"littleStar", New("littleStar", screen), "btnGreat", button, "fireWorkAnimation", New("FireWork", screen, false));
		lose = New("GameLost", null, false);
		Script<GameLost>(lose);
		Script<GameManage>("GameManage", null, "_gameWin", screen, "_gameLose", lose);

		GameObject shopObject = New("Shop", null, false);
		Text[] currencies = new Text[6], prices = new Text[6];
		for (int i = 0; i < 6; i++)
		{
			currencies[i] = Add<Text>("Currency" + i, shopObject);
			prices[i] = Add<Text>("Price" + i, shopObject);
		}
		foreach (string name in new[] { "500Coins", "3000Coins", "6000Coins", "juniorpack", "masterpack", "sounspack", "btnBuyStarterPack" })
			New(name, shopObject);
		shop = Script<IAPManager>(shopObject, "arrayCurrencyText", currencies, "arrayPriceText", prices, "startPackPrice", Add<Text>("StartPackPrice", shopObject));
		shopObject.SetActive(true);
		GameObject offerObject = New("Offer", null, false);
		New("btnBuyStarterPack", offerObject);
		offer = Script<IAPManagerBuyLife>(offerObject, "lifePrice", Add<Text>("LifePrice", offerObject), "lifeCurrency", Add<Text>("LifeCurrency", offerObject),
			"numberLife", Add<Text>("NumberLife", offerObject), "buttonBuy", New("ButtonBuy", offerObject), "startPackPrice", Add<Text>("StartPackPrice", offerObject));
		offerObject.SetActive(true);
		heartBar = Add<Text>("txtHeart", null);
		Script<TopBarMap>("TopBarMap", null, "txtHeart", heartBar);
		Engine.Frame();
	}

	/// <summary>Presses a button of a shop as Unity's UI does: selects it, then calls the shop's buyIAPs.</summary>
	public void Press(MonoBehaviour inShop, string name)
	{
		for (int i = 0; i < inShop.transform.childCount; i++)
			if (inShop.transform.GetChild(i).gameObject.name == name)
				EventSystem.current.SetSelectedGameObject(inShop.transform.GetChild(i).gameObject);
		inShop.gameObject.SendMessage("buyIAPs", name);
	}

	static GameObject New(string name, GameObject parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		go.transform.parent = parent?.transform;
		return go;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component, new() => New(name, parent, active).AddComponent<T>();

	/// <summary>A new object with the script and its inspector fields, then shown, as a scene loads it.</summary>
	static T Script<T>(string name, GameObject parent, params object[] fields) where T : MonoBehaviour, new()
	{
		GameObject go = New(name, parent, false);
		T script = Script<T>(go, fields);
		go.SetActive(true);
		return script;
	}

	/// <summary>Adds the script to a hidden object and sets its inspector fields.</summary>
	static T Script<T>(GameObject go, params object[] fields) where T : MonoBehaviour, new()
	{
		T script = go.AddComponent<T>();
		for (int i = 0; i < fields.Length; i += 2)
			typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
		return script;
	}
}

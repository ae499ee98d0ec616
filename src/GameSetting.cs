/*
 * Holds game-wide state as public static fields that any script reads and writes without an
 * instance: ingredient and dish counts, cooking times, currency, per-level star thresholds and
 * tallies, upgrade levels, prices and flags. The static methods wrap native alert dialogs from the
 * MobileNativePopups plugin. Each one opens a dialog and returns, and button presses are handled
 * later by the lambdas passed in. No field is saved by this class, so values last only while the
 * app runs unless other code stores them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSetting : MonoBehaviour {

	public static int Square_Pan_Num = 0;
	public static int Round_Pan_Num = 0;
	public static int Dish_Bugger_Num = 0;
	public static int Dish_Hotdog_Num = 0;
	public static float TimeMeat;
	public static float TimeSausage;
	public static float TimeSoda;
	public static float TimeFried;
	//*******************************
	public static int PlayerCoins = 0;   
	/// <summary>
	/// Field initializers run once when the class is first touched, so a session starts with 3 gems
	/// and 0 coins until other code assigns them.
	/// </summary>
	public static int PlayerGems = 3;
	//****************************
	public static int XP_COINS;
	public static int CUS_NUM;
	public static int COINS_LEVEL;
	public static int TIME_LEVEL;
	/// <summary>
	/// GameWin grades a level with STAR2 and STAR3: a tally below STAR2 earns one star, at or above
	/// STAR3 earns three, and anything between earns two. STAR is the extra bar a replayed level's
	/// grade must beat before it is stored.
	/// </summary>
	public static int STAR = 0;
	public static int STAR1 = 0;
	public static int STAR2 = 0;
	public static int STAR3 = 0;
	public static int TIME_CUS;
	public static int TIME_COOK_MEAT;
	public static int TIME_COOK_SAUSAGE;
	public static int TIME_COOK_SODA;
	/// <summary>
	/// These are per-round tallies read by GameWin. Coins score every level type, Current_Heart
	/// grades levels with isFinish 3, 10, 13 or 15, and Current_Gems grades 4, 12 and 14.
	/// </summary>
	public static int Current_Coins;
	public static int Current_XP;
	public static int Current_Heart;
	public static int Current_Gems;
	public static int NUM_FOOD;

	//Food time work
	public static int TimeBurger = 7;
	public static int TimeHotdog = 7;
	public static int TimeBurrito = 7;
	public static int TimeTaco = 7;
	public static int TimeMachineNacho = 7;

	public static float[] ListTimeCus;
	public static float[] ListTimeCusRandom;
	/// <summary>
	/// GameWin uses Num_Levels as the index in its PlayerPrefs keys and unlocks level Num_Levels +
	/// 1; isFinish picks which tally grades the round.
	/// </summary>
	public static int Num_Levels;
	public static int isFinish;
	public static int FoodID1;
	public static int FoodID2;
	public static int FoodID3;
	public static int FriedUp;     
	public static int MachineUp;//MachineUpgrade  
	public static int LettuceUp;
	public static int CheeseUp;
	public static int SodaUp;
	public static int CokeUp;
	public static int ChetkupUp;
	public static int TomatoUp;
	public static int SausageUp;
	public static int MeatUp;
	public static int HotdogUp;
	public static int BurgerUp;
	public static bool unlock_aLl_level;    

	// cost food
	public static int PriceMeat;
	public static int PriceSausage;
	public static int PriceHotdog;
	public static int PriceBurger;
	public static int PriceTomato;
	public static int PriceLettuce;
	public static int PriceChesse;
	public static int PriceKetchup;
	public static int PriceSoda;
	public static int PricePotato;
	public static int PriceBurrito;
	public static int PriceTaco;
	public static int PriceCheese;
	public static int PriceMeat2;
	public static int PriceGuacaole;
	public static int PriceChilli;
	public static int PriceYorgurt;
	public static int PriceSalad;
	public static int PriceSoda2;
	public static int PriceNacho;

	public static int BurritoUp;
	public static int TacoUp;
	public static int Cheese2Up;
	public static int Meat2Up;
	public static int GuacaoleUp;
	public static int ChilliUp;
	public static int YorgurtUp;
	public static int SaladUp;
	public static int NachoUp;
	public static int MachineNachoUp;
	public static int Soda2Up;
	public static List<string> localPriceArray = new List<string>(); 

	public static bool isFBLogin = false;
	public static string IAP_Currency;
	public static bool is_IAP_Screen = false;
	public static bool isTestGame = false;

	// Luu tru du lieu cho su kien Purchase IAP
	public static Dictionary<string, object> parameters = new Dictionary<string, object>();
	public enum GameState
	{
		isPlaying,
		isPause,
		isGameover
	}

	/// <summary>
	/// Starts as isPlaying, because an unassigned enum holds 0, its first member.
	/// </summary>
	public static GameState _gameState;

	public static bool isHasInternet = false;

	/// <summary>
	/// The only button's callback just logs, so closing the dialog changes no state.
	/// </summary>
	public static void showNoInternetPopup(){
		TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (
			"No Internet Connection!",
			"No internet connection avaiable. Please make sure your device is connected to the internet.",
			"OK",
			() =>
			{
				Debug.Log("Cancel was pressed");
			}
		);
	}

	public static void PopupNotEnoughGem(){
		MonoBehaviour.print ("PopupNotEnoughGem");
		TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (
			string.Empty,
			"You don't have enough gems. You are currently not connected to the internet.",
			"OK",
			() =>
			{
				Debug.Log("Cancel was pressed");
			}
		);
	}

	public static void PopupNotEnoughCoin(){
		MonoBehaviour.print ("PopupNotEnoughCoin");
		TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (
			string.Empty,
			"You don't have enough coins. You are currently not connected to the internet.",
			"OK",
			() =>
			{
				Debug.Log("Cancel was pressed");
			}
		);
	}

	/// <summary>
	/// The version shown is read from the PlayerPrefs key Version at call time, so it must be
	/// stored before this runs. Confirming opens the store page URL, and declining only logs.
	/// </summary>
	public static void showHasNewVersionAskToUpdatePopup(){
		TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (
			"New version avaiable!",
			"A new version of Super Chef (" + PlayerPrefs.GetString ("Version") + ") is avaiable. Would you like to download it now?",
			"Update",
			"Don't Update",
			() => 
			{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.foodcourt");
			},
			() => 
			{
				Debug.Log("Cancel was pressed");
			}
		);
	}

	/// <summary>
	/// Only one button is offered, and pressing it opens the store page.
	/// </summary>
	public static void showHasNewVersionForceUpdatePopup(){
		TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (
			"New version avaiable!",
			"A new version of Super Chef (" + PlayerPrefs.GetString ("Version") + ") is avaiable.",
			"Update",
			() =>
			{
				Debug.Log("Cancel was pressed");
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.foodcourt");
			}
		);
	}

	/// <summary>
	/// Yes passes the caller's url to Application.OpenURL; No only logs.
	/// </summary>
	public static void customPopup(string title, string content, string url){
		TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (
			title,
			content,
			"Yes",
			"No",
			() => 
			{
				Application.OpenURL(url);
			},
			() => 
			{
				Debug.Log("Cancel was pressed");
			}
		);
	}

	/// <summary>
	/// The caller names the single button, and pressing it only logs.
	/// </summary>
	public static void PopupAlertConfirm(string title, string content, string nameButton){
		TheNextFlow.UnityPlugins.MobileNativePopups.OpenAlertDialog (
			title,
			content,
			nameButton,
			() => 
			{
				Debug.Log("Cancel was pressed");
			}
		);
	}

	public static void showLocalNotification(string content, float numberMinutes){
	}

	public static void ScheduleNotification(float numberMinutes, string content){
	}

	public static void RegisterForNotification(){
	}
}

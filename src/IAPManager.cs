/*
 * Runs the shop's in-app purchases through Unity IAP and grants coins, gems and the starter pack
 * once a purchase succeeds. OnEnable clears the shared store controller and registers the products
 * with UnityPurchasing, which answers through OnInitialized or OnInitializeFailed. Start fills the
 * price labels from values cached in GameSetting, and OnInitialized then replaces them with the
 * store's localized prices. A shop button calls buyIAPs, which chooses a product id from the
 * selected button's name and passes it to BuyProductID. The store's reply comes back through
 * ProcessPurchase, which hands the id to addCoinGem to grant the reward and log the purchase with
 * the Facebook SDK.
 */
using Com.IXTETOR.Foodcourt;
using Facebook.Unity;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class IAPManager : MonoBehaviour, IStoreListener
{
    /// <summary>
    /// kProductIDSubscription is the generic product id registered for the subscription; the
    /// store-specific ids below map it to each store.
    /// </summary>
    public static string
        kProductIDConsumable = "consumable",
        kProductIDNonConsumable = "nonconsumable",
        kProductIDSubscription = "subscription";

    /// <summary>
    /// Both stores get the same store-specific subscription id.
    /// </summary>
    private static string
        kProductNameAppleSubscription = "com.welrorel.cookingtasty",
        kProductNameGooglePlaySubscription = "com.welrorel.cookingtasty";

    /// <summary>
    /// These are static, so every instance of this class shares one controller; IsInitialized
    /// treats "initialized" as both being non-null.
    /// </summary>
    static IStoreController m_StoreController;
    static IExtensionProvider m_StoreExtensionProvider;
    /// <summary>
    /// Start and OnInitialized write indexes 0 to 5 of both arrays, so each array needs at least
    /// six labels.
    /// </summary>
    public Text[] arrayCurrencyText;
    public Text[] arrayPriceText;
    string[] arrayCurrency;
    string _Currency;
    public Text startPackPrice;
    public static IAPManager instance
    {
        get;
        set;
    }
 

    /// <summary>
    /// OnInitialized appends one price for each product that is available to purchase, in the order
    /// the controller lists them.
    /// </summary>
    List<string> localPriceArray = new List<string>();
    void Awake()
    {

        // Each Awake overwrites the static reference, so the most recently awakened instance is
        // the one other scripts reach.
        instance = this;
        
    }
    // Use this for initialization
    void Start()
    {

        // Start shows the cached currency and prices from GameSetting until the store replies;
        // entries 3 to 8 of the cached list go to labels 0 to 5, so label 2 reads entry 5.
        for (int i = 0; i < 6; i++)
        {
            arrayCurrencyText[i].text = GameSetting.IAP_Currency;
        }

        arrayPriceText[0].text = GameSetting.localPriceArray[3];
        arrayPriceText[1].text = GameSetting.localPriceArray[4];
        arrayPriceText[2].text = GameSetting.localPriceArray[5];
        arrayPriceText[3].text = GameSetting.localPriceArray[6];
        arrayPriceText[4].text = GameSetting.localPriceArray[7];
        arrayPriceText[5].text = GameSetting.localPriceArray[8];

    }

    void OnEnable()
    {
        // Clearing the controller makes IsInitialized false, so each enable builds the
        // configuration again and re-initializes with the store.
        m_StoreController = null;
        InitializePurchasing();
    }
    public void InitializePurchasing()
    {
        if (IsInitialized())
        {
            return;
        }

            

                    // Six coin and pack products are registered as consumable, so they can be
                    // bought again; the starter pack is non-consumable.
                    var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

                builder.AddProduct(IAPProductID.PRODUCT_2500COINS, ProductType.Consumable);
                builder.AddProduct(IAPProductID.PRODUCT_4500COINS, ProductType.Consumable);
                builder.AddProduct(IAPProductID.PRODUCT_10000COINS, ProductType.Consumable);
                builder.AddProduct(IAPProductID.PRODUCT_JUNIORPACK, ProductType.Consumable);
                builder.AddProduct(IAPProductID.PRODUCT_MASTERPACK, ProductType.Consumable);
                builder.AddProduct(IAPProductID.PRODUCT_SOUSPACK, ProductType.Consumable);
                builder.AddProduct(IAPProductID.PRODUCT_STARTERPACK, ProductType.NonConsumable);

                builder.AddProduct(kProductIDSubscription, ProductType.Subscription, new IDs
            {
                { kProductNameAppleSubscription, AppleAppStore.Name },
                { kProductNameGooglePlaySubscription, GooglePlay.Name },
            });

            // Initialization is asynchronous: purchases started before OnInitialized runs fail the
            // IsInitialized check in BuyProductID.
            UnityPurchasing.Initialize(this, builder);



    }


    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtensionProvider != null;
    }
  

    /// <summary>
    /// The name parameter is not read; the product is picked from the name of the UI object that is
    /// currently selected. For example, an object named "500Coins" buys PRODUCT_2500COINS, and a
    /// name with no case does nothing after the click sound.
    /// </summary>
    public void buyIAPs(string name)
    {
        SoundManager.instance.SoundButtonClick();
        Debug.Log("Name of button:::" + UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);


        switch (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name)
        {

            case "500Coins":
                BuyProductID(IAPProductID.PRODUCT_2500COINS);
                break;
            case "3000Coins":
                BuyProductID(IAPProductID.PRODUCT_4500COINS);
                break;
            case "6000Coins":
                BuyProductID(IAPProductID.PRODUCT_10000COINS);
                break;
            case "juniorpack":
                BuyProductID(IAPProductID.PRODUCT_JUNIORPACK);
                break;
            case "masterpack":
                BuyProductID(IAPProductID.PRODUCT_MASTERPACK);
                break;
            case "sounspack":
                BuyProductID(IAPProductID.PRODUCT_SOUSPACK);
                break;
            case "btnBuyStarterPack":
                BuyProductID(IAPProductID.PRODUCT_STARTERPACK);
                break;
        }



    }
    /// <summary>
    /// Grants the reward for a purchased product id; ProcessPurchase calls it. For example,
    /// PRODUCT_JUNIORPACK adds 50000 coins and 500 gems. An id with no case grants nothing but
    /// still sets the flag and logs the purchase below.
    /// </summary>
    public void addCoinGem(string name)
    {
       
        Debug.Log("Name of button:::" + UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject.name);
        switch (name)
        {

            case IAPProductID.PRODUCT_2500COINS:
                GameConstan.AddCoin(2500);
                SoundManager.instance.Sound_BuyIAP();
                break;
            case IAPProductID.PRODUCT_4500COINS:
                GameConstan.AddCoin(4500);
                SoundManager.instance.Sound_BuyIAP();
                break;
            case IAPProductID.PRODUCT_10000COINS:
                GameConstan.AddCoin(10000);
                SoundManager.instance.Sound_BuyIAP();
                break;
            case IAPProductID.PRODUCT_JUNIORPACK:
                GameConstan.AddCoin(50000);
                GameConstan.AddGem(500);
                SoundManager.instance.Sound_BuyIAP();
                break;
            case IAPProductID.PRODUCT_MASTERPACK:
                GameConstan.AddCoin(100000);
                GameConstan.AddGem(1000);
                SoundManager.instance.Sound_BuyIAP();
                break;
            case IAPProductID.PRODUCT_SOUSPACK:
                GameConstan.AddCoin(200000);
                GameConstan.AddGem(1000);
                SoundManager.instance.Sound_BuyIAP();
                break;
            case IAPProductID.PRODUCT_STARTERPACK:
                GameConstan.AddCoin(4000);
                GameConstan.AddGem(25);
                // A persisted flag records that the starter pack was bought.
                PlayerPrefs.SetInt("is_buy_starter_pack", 1);
                SoundManager.instance.Sound_BuyIAP();
                break;
        }
        // Set for every id that reaches this method, whether or not it matched a case.
        PlayerPrefs.SetInt("buyAnyThing", 1);

        var dictionary = new Dictionary<string, object>();
        dictionary["mygame_packagename"] = name;
        // Logs a fixed value of 1 in "usd" with the product id as a parameter, whatever the store
        // price was.
        FB.LogPurchase(1f, "usd", dictionary);
    }

    /// <summary>
    /// Public entry point that lets other scripts or UI events buy by id directly, without the
    /// button-name lookup.
    /// </summary>
    public void BuyProductWithID(string id)
    {
        BuyProductID(id);
    }

    void BuyProductID(string productId)
    {

        // Nothing is sent to the store until both the controller and the extension provider have
        // been set by OnInitialized.
        if (IsInitialized())
        {

            Product product = m_StoreController.products.WithID(productId);

            // WithID returns null for an id that was not registered in InitializePurchasing, and
            // those purchases stop here with a log line.
            if (product != null && product.availableToPurchase)
            {
                Debug.Log(string.Format("Purchasing product id : '{0}'", product.definition.id));

                // The result arrives later through ProcessPurchase on success or through
                // OnPurchaseFailed.
                m_StoreController.InitiatePurchase(product);
            }
            else
            {

                Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
            }
        }


        else
        {
            Debug.Log("BuyProductID FAIL. Not initialized.");
        }
    }

    public void RestorePurchases()
    {

        if (!IsInitialized())
        {
            Debug.Log("RestorePurchases FAIL. Not initialized.");
            return;
        }

        // Restoring is attempted only on iOS and macOS players, through the Apple extension; every
        // other platform just logs.
        if (Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {
            Debug.Log("RestorePurchases started ...");

            var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
            // The callback only logs the result flag; the restored transactions themselves are
            // delivered to ProcessPurchase.
            apple.RestoreTransactions((result) =>
            {
                Debug.Log("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
            });
        }

        else
        {
            Debug.Log("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
        }

    }

    /// <summary>
    /// Unity IAP calls this once the store has answered, passing the controller and the extensions
    /// that the rest of the class uses.
    /// </summary>
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {

        Debug.Log("OnInitialized: PASS");


        m_StoreController = controller;
        m_StoreExtensionProvider = extensions;
        foreach (var item in controller.products.all)
        {
            if (item.availableToPurchase)
            {
                Debug.Log(string.Join(" LOCAL PRICEEEE::::: ",
                    new string[]
                    {
                     item.metadata.localizedTitle,
                     item.metadata.localizedDescription,
                     item.metadata.isoCurrencyCode,
                     item.metadata.localizedPrice.ToString(),
                     item.metadata.localizedPriceString,
                     item.transactionID,
                     item.receipt
                    }));

                // Overwritten on each pass of the loop, so the label shows the currency code of
                // the last available product.
                _Currency = item.metadata.isoCurrencyCode;
                localPriceArray.Add(item.metadata.localizedPrice.ToString());
            }
        }


        for (int i = 0; i < 6; i++)
        {
            arrayCurrencyText[i].text = _Currency;
        }

        // Label i gets the i-th available product's price as a plain number from ToString; the
        // currency code is shown in its own label.
        arrayPriceText[0].text = localPriceArray[0];
        arrayPriceText[1].text = localPriceArray[1];
        arrayPriceText[2].text = localPriceArray[2];
        arrayPriceText[3].text = localPriceArray[3];
        arrayPriceText[4].text = localPriceArray[4];
        arrayPriceText[5].text = localPriceArray[5];



    }


    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }


    /// <summary>
    /// Each branch compares the purchased id ordinally against one constant, logs it and passes the
    /// same constant to addCoinGem; an id that matches no branch is only logged.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {

        if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_5GEMS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_5GEMS);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_45GEMS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_45GEMS);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_100GEMS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_100GEMS);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_2500COINS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_2500COINS);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_4500COINS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_4500COINS);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_10000COINS, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_10000COINS);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_JUNIORPACK, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_JUNIORPACK);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_MASTERPACK, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_MASTERPACK);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_SOUSPACK, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_SOUSPACK);
        }
        else if (string.Equals(args.purchasedProduct.definition.id, IAPProductID.PRODUCT_STARTERPACK, System.StringComparison.Ordinal))
        {
            Debug.Log(string.Format("Success Purchase: Product: '{0}'",
                args.purchasedProduct.definition.id));

            addCoinGem(IAPProductID.PRODUCT_STARTERPACK);
        }
        else
        {

            Debug.Log("Error no product !");
        }
        // Complete tells Unity IAP the transaction is finished, so it is not delivered again; any
        // reward has already been granted above.
        return PurchaseProcessingResult.Complete;
    }
    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {

        // Only logs the store-specific id and the reason; no reward or UI change happens.
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}",
         product.definition.storeSpecificId, failureReason));
    }
}

/// <summary>
/// Product identifier constants that are registered with the store and matched ordinally in
/// ProcessPurchase and in the addCoinGem switches.
/// </summary>
public class IAPProductID
{

        public const string PRODUCT_STARTERPACK =  "com.ixvovo.foodcourt.starterpack";
        public const string PRODUCT_UPGRADELIFES =  "com.ixvovo.foodcourt.upgradelifes";

        public const string PRODUCT_5GEMS =  "com.ixvovo.foodcourt.5gems";
        public const string PRODUCT_45GEMS =  "com.ixvovo.foodcourt.45gems";
        public const string PRODUCT_100GEMS =  "com.ixvovo.foodcourt.100gems";
        public const string PRODUCT_2500COINS =  "com.ixvovo.foodcourt.2500coins";
        public const string PRODUCT_4500COINS =  "com.ixvovo.foodcourt.4500coins";
        public const string PRODUCT_10000COINS =  "com.ixvovo.foodcourt.10000coins";
        public const string PRODUCT_JUNIORPACK =  "com.ixvovo.foodcourt.juniorchefpack";
        public const string PRODUCT_MASTERPACK =  "com.ixvovo.foodcourt.masterchefpack";
        public const string PRODUCT_SOUSPACK =  "com.ixvovo.foodcourt.souschefpack";
}

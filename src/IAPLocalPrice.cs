/*
 * Launch code fetches localized prices. Start registers eleven consumable product ids and passes
 * this object to UnityPurchasing as its listener. The store's later OnInitialized callback then
 * fills GameSetting's price list and currency.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Launch step: asks the store for every product once and keeps their localized prices in
/// GameSetting.localPriceArray, in the order the shops read them, and the currency in
/// GameSetting.IAP_Currency.
/// </summary>
public class IAPLocalPrice : MonoBehaviour, IStoreListener
{
    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (string id in new string[] { IAPProductID.PRODUCT_5GEMS, IAPProductID.PRODUCT_45GEMS, IAPProductID.PRODUCT_100GEMS,
            IAPProductID.PRODUCT_2500COINS, IAPProductID.PRODUCT_4500COINS, IAPProductID.PRODUCT_10000COINS, IAPProductID.PRODUCT_JUNIORPACK,
            IAPProductID.PRODUCT_MASTERPACK, IAPProductID.PRODUCT_SOUSPACK, IAPProductID.PRODUCT_STARTERPACK, IAPProductID.PRODUCT_UPGRADELIFES })
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Clearing first stops a repeated initialization from appending a second set of prices
        // after the first.
        GameSetting.localPriceArray.Clear();
        foreach (var item in controller.products.all)
        {
            // Each product overwrites the currency, so the code of the last product in
            // products.all is the one kept for every price.
            GameSetting.IAP_Currency = item.metadata.isoCurrencyCode;
            // decimal.ToString uses the current culture, so a price of 0.99 can become "0,99" on
            // some locales.
            GameSetting.localPriceArray.Add(item.metadata.localizedPrice.ToString());
        }
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        // On failure the price list and currency keep whatever they held before.
        Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
    }
}

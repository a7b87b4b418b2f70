/*
 * Registers every ID in packs and salePacks with Unity IAP as a consumable at wake, keeps the
 * store controller once initialisation succeeds, and starts purchases by ID. ProcessPurchase,
 * called by the store, looks the product up in packs first and then in salePacks. It adds the
 * pack's Coin, sets AdsRemoved when flagged, reports the price to FacebookController and marks the
 * purchase complete.
 */
using System.Collections.Generic;
using DevOne.Patterns;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the coin packs (BuyPack(1) is the first) and the three sale packs through the store. A paid purchase adds the
/// pack's coins, removes the ads for a RemoveAds pack and is logged to Facebook.
/// </summary>
public class InAppController : Singleton<InAppController>, IStoreListener
{
    public List<InAppItemInfo> packs;
    public List<InAppItemInfo> salePacks;

    /// <summary>
    /// This stays null until the store finishes initialising.
    /// </summary>
    private IStoreController storeController;

    public override void InitInAwake()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        foreach (InAppItemInfo pack in packs)
        {
            builder.AddProduct(pack.ID, ProductType.Consumable);
        }
        foreach (InAppItemInfo pack in salePacks)
        {
            builder.AddProduct(pack.ID, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public void BuyPack(int index)
    {
        Buy(packs[index - 1]);
    }

    public void BuySalePack01()
    {
        Buy(salePacks[0]);
    }

    public void BuySalePack02()
    {
        Buy(salePacks[1]);
    }

    public void BuySalePack03()
    {
        Buy(salePacks[2]);
    }

    private void Buy(InAppItemInfo pack)
    {
        // A buy before OnInitialized has run, or after initialisation failed, only logs a warning
        // and does nothing.
        if (storeController == null)
        {
            Debug.LogWarning("Store not ready");
            return;
        }
        storeController.InitiatePurchase(pack.ID);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        storeController = controller;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.LogWarning("Store failed to start: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        // An ID found in both lists resolves to the packs entry.
        InAppItemInfo pack = packs.Find(p => p.ID == e.purchasedProduct.definition.id) ?? salePacks.Find(p => p.ID == e.purchasedProduct.definition.id);
        GameInfo.COIN.Value += pack.Coin;
        if (pack.RemoveAds)
        {
            GameInfo.AdsRemoved.Value = true;
        }
        FacebookController.Instance.PostBuyedInApp(pack.ID, (float)e.purchasedProduct.metadata.localizedPrice);
        // Complete tells the store that the purchase is consumed and needs no further delivery.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log("Purchase failed: " + product.definition.id + " " + reason);
    }
}

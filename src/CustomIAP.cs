/*
 * Sets up in-app purchases through the Prime31 IAP plugin. A successful purchase, or a purchased
 * item found by Restore, calls RemoveAds on the GameScript on the same GameObject. Start
 * initializes the plugin, so it has to run before Purchase or Restore.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Prime31;

public class CustomIAP : MonoBehaviour 
{
    public string androidPublicKey = "";

    void Start()
    {
        IAP.init ("YOUR_GOOGLE_PLAY_PUBLIC_KEY");
        // Requests data for one product id per store list. The returned product list is ignored.
        IAP.requestProductData(new string[]{ "com.telbetor.hop.no_ads" }, new string[]{ "com.telbetor.hop.remove_ads" }, delegate(List<IAPProduct> productList) {});
    }

    public void Purchase(string id)
    {
        IAP.purchaseNonconsumableProduct(id, delegate(bool didSucceed, string error) 
        {
            if (didSucceed)
            {
                this.GetComponent<GameScript>().RemoveAds();
            }
            else
            {
                NPBinding.UI.ShowAlertDialogWithSingleButton("Error", "Purchase failed", "Ok", delegate(string buttonPress){});
            }
        });
    }

    public void Restore()
    {
        Action<string> success =  delegate(string productId) 
        {
            this.GetComponent<GameScript>().RemoveAds();
            NPBinding.UI.ShowAlertDialogWithSingleButton("Info", "Restore completed", "Ok", delegate(string buttonPress){});
        };
        // Only reads Android purchases the plugin already holds. Each purchased entry with the
        // matching id calls RemoveAds and shows its own alert, and when nothing matches no message
        // appears.
        foreach (GooglePurchase purchase in IAP.androidPurchasedItems)
        {
            if (purchase.productId == "com.telbetor.hop.remove_ads" && purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                success.Invoke(purchase.productId);
            }
        }
    }
}

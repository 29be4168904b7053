// Stand-in for the Prime31 in-app billing plug-in (Prime31). There is no store here: it answers
// unpaid. Every purchase fails, and androidPurchasedItems stays empty unless a test adds to it.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class IAPProduct
    {
    }

    public class GooglePurchase
    {
        public enum GooglePurchaseState { Purchased, Canceled, Refunded }

        public string productId;
        public GooglePurchaseState purchaseState;
    }

    public static class IAP
    {
        public static List<GooglePurchase> androidPurchasedItems = new List<GooglePurchase>();

        public static void init(string androidPublicKey)
        {
        }

        public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
        {
            completionHandler(new List<IAPProduct>());
        }

        public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
        {
            completionHandler(false, "billing is not available");
        }
    }
}

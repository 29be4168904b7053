/*
 * Taps the no-ads and restore buttons against the purchase list, which SceneTest clears, and
 * checks the no_ads pref and the alerts printed to the console.
 */
using Prime31;
using UnityEngine;
using Xunit;

public class StoreTest : SceneTest
{
    [Fact]
    public void UnpaidPurchaseShowsTheFailureAndRemovesNothing()
    {
        Scene scene = new Scene();

        scene.Tap("NoAdsButton");
        Assert.Equal(1, this.Count("alert Error: Purchase failed [Ok]"));
        Assert.Equal(0, PlayerPrefs.GetInt("no_ads"));
    }

    [Fact]
    public void RestoreRemovesAdsOnlyForAnOwnedRemoveAdsPurchase()
    {
        Scene scene = new Scene();

        // With no purchases, restore shows no alert and leaves ads on.
        scene.Tap("RestoreButton");
        Assert.Equal(0, PlayerPrefs.GetInt("no_ads"));
        Assert.DoesNotContain("alert", this.output.ToString());

        // Only a purchased remove-ads product sets no_ads and reports that the restore completed.
        IAP.androidPurchasedItems.Add(new GooglePurchase { productId = "com.telbetor.hop.remove_ads", purchaseState = GooglePurchase.GooglePurchaseState.Purchased });
        scene.Tap("RestoreButton");
        Assert.Equal(1, PlayerPrefs.GetInt("no_ads"));
        Assert.Equal(1, this.Count("alert Info: Restore completed [Ok]"));
    }
}

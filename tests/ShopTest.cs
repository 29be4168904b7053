/*
 * Drives the ball shop through a fresh Scene in each test by tapping, scrolling and leaving the
 * app, then checks prefs, item widgets, the ball material and the console lines that the scene
 * prints. State flows through PlayerPrefs: prefs set before new Scene() decide what starts
 * unlocked and selected, and ShopController calls write back to them. Console counts work because
 * SceneTest captures output anew for each test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTest : SceneTest
{
    /// <summary>
    /// Reads the ball panel counter, written as unlocked/total, so with only the default White
    /// unlocked it reads 1/6.
    /// </summary>
    private static string BallLabel(Scene scene) => scene.Find("BallShopPanel").transform.Find("shop_Label").GetComponent<Text>().text;

    [Fact]
    public void TapOnUnlockedItemSelectsSavesAndAppliesIt()
    {
        // Must be set before the Scene is built, because the shop reads unlock flags at startup.
        PlayerPrefs.SetInt("Red", 1);
        Scene scene = new Scene();

        scene.Tap("Red");
        Assert.Equal(Color.red, scene.Find("Red").GetComponent<Image>().color);
        Assert.Equal(Color.white, scene.Find("White").GetComponent<Image>().color);
        // White and Red unlocked out of six items gives 2/6, and only the selected item is tinted
        // red.
        Assert.Equal("2/6", BallLabel(scene));
        Assert.Equal("Red", PlayerPrefs.GetString("ball"));
        Assert.Equal("Red", scene.game.ball.material.name);
        Assert.Equal(1, this.Count("sound BUTTON pitch 1"));

        // Random is stored as the choice, but the ball keeps the Red material, and the button
        // sound plays a second time.
        scene.Tap("Random");
        Assert.Equal("Random", PlayerPrefs.GetString("ball"));
        Assert.Equal("Red", scene.game.ball.material.name);
        Assert.Equal(2, this.Count("sound BUTTON pitch 1"));
    }

    [Fact]
    public void TapOnLockedItemPunchesFromRestEvenWhilePunching()
    {
        Scene scene = new Scene();
        Transform blue = scene.Find("Blue").transform;

        // A locked tap punches the item sideways, and after 15 frames it sits at its 10 unit peak.
        scene.Tap("Blue");
        scene.Frames(15);
        Assert.Equal(10, blue.localPosition.x, 3);

        // A second tap mid-punch snaps it back to 0 and replays the whole punch, with the peak at
        // 15 frames and rest again at 30.
        scene.Tap("Blue");
        Assert.Equal(0, blue.localPosition.x, 3);
        scene.Frames(15);
        Assert.Equal(10, blue.localPosition.x, 3);
        scene.Frames(15);
        Assert.Equal(0, blue.localPosition.x, 3);
        Assert.Equal(2, this.Count("sound BUTTON_LOCKED pitch 1"));
        Assert.Equal(2, this.Count("punch Blue"));
        // Locked taps never change the saved choice, so the default White is still read.
        Assert.Equal("White", PlayerPrefs.GetString("ball", "White"));
    }

    [Fact]
    public void SpecialBallsOpenTheirPageAndUnlockAfterLongEnoughAway()
    {
        Scene scene = new Scene();

        // Floors only opens its store page and has no unlock step here.
        scene.Tap("Floors");
        Assert.Equal(1, this.Count("open market://details?id=com.example.floors"));

        scene.Tap("Facebook");
        Assert.Equal(1, this.Count("open https://www.facebook.com/telbetor"));
        // Eleven seconds away is long enough, so the item is unlocked, selected and counted,
        // giving 2/6 together with White.
        scene.Away(11);
        Assert.Equal(1, PlayerPrefs.GetInt("Facebook"));
        Assert.Equal("Facebook", PlayerPrefs.GetString("ball"));
        Assert.Equal("2/6", BallLabel(scene));
    }

    [Fact]
    public void ComingBackTooSoonUnlocksNothingAndTheListenerIsDropped()
    {
        Scene scene = new Scene();

        scene.Tap("Twitter");
        Assert.Equal(1, this.Count("open https://twitter.com/telbetor"));
        // Ten seconds is too short, so the return counts as a locked tap, with one sound and one
        // punch.
        scene.Away(10);
        Assert.Equal(0, PlayerPrefs.GetInt("Twitter"));
        Assert.Equal(1, this.Count("sound BUTTON_LOCKED pitch 1"));
        Assert.Equal(1, this.Count("punch Twitter"));

        // The listener is gone after the first return, so even a longer absence later unlocks
        // nothing.
        scene.Away(30);
        Assert.Equal(0, PlayerPrefs.GetInt("Twitter"));
        Assert.Equal("1/6", BallLabel(scene));
    }

    [Fact]
    public void InitWithCentresTheChoiceAndClampsAtBothEnds()
    {
        Scene scene = new Scene();
        ShopController shop = scene.game.ballShop;
        RectTransform content = (RectTransform)scene.Find("BallShopContent").transform;

        // Content x brings the chosen item into view: Red gives -100, Twitter clamps at the far
        // end at -400, and Random clamps at the start at 0.
        shop.InitWith("Red");
        Assert.Equal(-100, content.anchoredPosition.x);
        shop.InitWith("Twitter");
        Assert.Equal(-400, content.anchoredPosition.x);
        shop.InitWith("Random");
        Assert.Equal(0, content.anchoredPosition.x);

        // Locked items show their lock and hide their mesh, pushed to z 55, while unlocked White
        // keeps its mesh at z 0.
        Assert.True(scene.Find("RedLock").activeSelf);
        Assert.False(scene.Find("RedMesh").activeSelf);
        Assert.Equal(55, scene.Find("RedMesh").transform.localPosition.z);
        Assert.False(scene.Find("WhiteLock").activeSelf);
        Assert.Equal(0, scene.Find("WhiteMesh").transform.localPosition.z);
    }

    [Fact]
    public void OnScrollMovesThePadAndSwitchesOffItemsOutOfView()
    {
        Scene scene = new Scene();
        ShopController shop = scene.game.ballShop;

        // Pad x runs linearly from 30 at 0 to 270 at 1, so 0.5 gives 150, and the content moves to
        // -200, half of its -400 range.
        scene.Scroll("BallShop", 0.5f);
        Assert.Equal(150, shop.scrollBarPad.anchoredPosition.x);
        Assert.Equal(-200, scene.Find("BallShopContent").GetComponent<RectTransform>().anchoredPosition.x);

        scene.Scroll("BallShop", 1);
        Assert.Equal(270, shop.scrollBarPad.anchoredPosition.x);
        // At the far end the first items are switched off, and at the start the last ones are.
        Assert.False(scene.Find("Red").activeSelf);
        Assert.True(scene.Find("Blue").activeSelf);
        Assert.True(scene.Find("Twitter").activeSelf);

        scene.Scroll("BallShop", 0);
        Assert.Equal(30, shop.scrollBarPad.anchoredPosition.x);
        Assert.True(scene.Find("Random").activeSelf);
        Assert.False(scene.Find("Twitter").activeSelf);
    }

    [Fact]
    public void RandomPicksAndCountersFollowTheUnlocks()
    {
        PlayerPrefs.SetString("ball", "Random");
        Scene scene = new Scene();
        ShopController shop = scene.game.ballShop;

        // A saved Random choice is resolved at startup to an unlocked item, and White is the only
        // one.
        Assert.Equal("White", shop.selectedName);
        Assert.Equal("White", scene.game.ball.material.name);

        shop.Unlock("Red");
        // Only non-special locked items are picked, and with White and Red unlocked only Blue is
        // left, so all twenty draws return it.
        Assert.All(Enumerable.Range(0, 20), _ => Assert.Equal("Blue", shop.GetRandomLocked()));
        Assert.True(shop.HasAvailableLockedItems());
        Assert.Equal((6, 3, 2, 2), (shop.total, shop.totalExceptSpecial, shop.unlocked, shop.unlockedExceptSpecial));

        // Unlock also selects and saves the item, so Twitter, the last one unlocked, ends up in
        // the ball pref. No non-special item is locked any more, so HasAvailableLockedItems is
        // false even though Floors and Facebook still are.
        shop.Unlock("Blue");
        shop.Unlock("Twitter");
        Assert.False(shop.HasAvailableLockedItems());
        Assert.Equal((6, 3, 4, 3), (shop.total, shop.totalExceptSpecial, shop.unlocked, shop.unlockedExceptSpecial));
        Assert.Equal("Twitter", PlayerPrefs.GetString("ball"));

        // Clearing the other flags leaves Twitter as the only unlocked item, which forces every
        // random pick to it.
        PlayerPrefs.SetInt("White", 0);
        PlayerPrefs.SetInt("Red", 0);
        PlayerPrefs.SetInt("Blue", 0);
        Assert.Equal("Twitter", shop.GetRandomUnLocked());
        shop.RandomizeSelected();
        Assert.Equal("Twitter", shop.selectedName);
        Assert.Equal("Twitter", shop.selectedMaterial.name);
    }
}

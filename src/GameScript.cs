using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The game's core: starts the localizer, the sound setting and both shops, keeps the chosen skins,
/// and tells the shops how long the player was away.
/// </summary>
public class GameScript : MonoBehaviour
{
    public enum RewardType { BALL, TILE };

    public CustomLocalizer localizer;
    public CustomSoundManager soundManager;

    public ShopController ballShop;
    public ShopController tileShop;

    public MeshRenderer ball;
    public MeshRenderer tile;

    // The starter skins, unlocked from the first start.
    public string defaultBall;
    public string defaultTile;

    // The package of the other game, Floors.
    public string floorsBundle;

    public int wordsCollected;
    public int secondsPerSocialActivity;

    /// <summary>
    /// Invoked with the whole seconds away when the app comes back, then emptied: each tap that
    /// waits for a return adds its own listener.
    /// </summary>
    public UnityEvent<int> onAppResume = new UnityEvent<int>();

    private float pauseTime;

    void Start()
    {
        // The localizer comes first: the tile shop's label reads it.
        this.localizer.Init(CustomNative.GetLocale());
        this.soundManager.SetSound(PlayerPrefs.GetInt("sound", 1) == 1);

        this.InitShop(this.ballShop, this.defaultBall, "ball");
        this.InitShop(this.tileShop, this.defaultTile, "tile");

        this.ApplyBall();
        this.ApplyTile();
    }

    private void InitShop(ShopController shop, string defaultItem, string key)
    {
        PlayerPrefs.SetInt(defaultItem, 1);
        PlayerPrefs.SetInt(shop.randomItemName, 1);

        shop.InitWith(PlayerPrefs.GetString(key, defaultItem));

        if (shop.selectedName == shop.randomItemName)
        {
            shop.RandomizeSelected();
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            this.pauseTime = Time.realtimeSinceStartup;
            return;
        }

        this.onAppResume.Invoke((int)(Time.realtimeSinceStartup - this.pauseTime));
        this.onAppResume.RemoveAllListeners();
    }

    public void RemoveAds()
    {
        PlayerPrefs.SetInt("no_ads", 1);
    }

    public void UpdateBall(string name)
    {
        PlayerPrefs.SetString("ball", name);
    }

    public void UpdateTile(string name)
    {
        PlayerPrefs.SetString("tile", name);
    }

    public void ApplyBall()
    {
        this.ball.material = this.ballShop.selectedMaterial;
    }

    public void ApplyTile()
    {
        this.tile.material = this.tileShop.selectedMaterial;
    }

    public void OpenReward(RewardType type, string name)
    {
        (type == RewardType.BALL ? this.ballShop : this.tileShop).Unlock(name);
    }

    public void DownloadFloors(GameObject button)
    {
        if (CustomNative.CheckURLScheme(this.floorsBundle))
        {
            this.OpenReward(RewardType.BALL, button.name);
        }
        else
        {
            Application.OpenURL("market://details?id=" + this.floorsBundle);
        }
    }

    public void GotoFacebook(string page)
    {
        Application.OpenURL("https://www.facebook.com/" + page);
    }

    public void GotoTwitter(string page)
    {
        Application.OpenURL("https://twitter.com/" + page);
    }
}

/*
 * Builds a scene over saved prefs and checks what startup applies: English texts, the muted sound
 * state, lock widgets and counters for both shops, and the saved ball and default tile skins.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTest : SceneTest
{
    [Fact]
    public void StartLocalizesRestoresSoundAndAppliesSkins()
    {
        // A sound pref of 0 means muted, so the Line is shown and the sound button turns red.
        PlayerPrefs.SetInt("sound", 0);
        PlayerPrefs.SetInt("Red", 1);
        PlayerPrefs.SetString("ball", "Red");
        Scene scene = new Scene();

        Assert.Equal("BEST", TextOf(scene, "Best"));
        Assert.Equal("TOUCH & DRAG\nTO CONTROL", TextOf(scene, "HowToPlay"));
        Assert.True(scene.Find("Line").activeSelf);
        Assert.Equal(Color.red, scene.Find("SoundButton").GetComponent<Image>().color);

        Assert.False(scene.Find("WhiteLock").activeSelf);
        Assert.True(scene.Find("BlueLock").activeSelf);
        Assert.Equal(55, scene.Find("BlueMesh").transform.localPosition.z);
        Assert.Equal("2/6", scene.Find("BallShopPanel").transform.Find("shop_Label").GetComponent<Text>().text);
        // Tiles start with one of three unlocked and no words collected.
        Assert.Equal("1/3", scene.Find("TileShopPanel").transform.Find("shop_Label").GetComponent<Text>().text);
        Assert.Equal("WORDS COLLECTED: 0", TextOf(scene, "TileShopWords"));

        Assert.Equal("Red", scene.game.ball.material.name);
        Assert.Equal("Grass", scene.game.tile.material.name);
    }
}

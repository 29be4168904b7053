/*
 * Checks CustomButton and CustomSoundManager through a built Scene. A press lowers the icon and
 * fires the down callback, and a release raises it and toggles sound on the sound button. A
 * non-interactable button ignores both, flashing swaps the image colour each period, and pitched
 * sounds take a free pitch source.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ButtonSoundTest : SceneTest
{
    [Fact]
    public void PressAndReleaseMoveTheIconAndFireTheCallbacks()
    {
        Scene scene = new Scene();
        CustomButton button = scene.Find("SoundButton").GetComponent<CustomButton>();
        int downs = 0;
        button.onDownCallback.AddListener(() => downs++);

        button.onDown();
        Assert.Equal(-6, button.icon.transform.localPosition.y);
        Assert.Equal(1, downs);
        button.onUp();
        Assert.Equal(3, button.icon.transform.localPosition.y);
        // The release ran ToggleSound, turning the starting preference of 1 into 0.
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));

        button.GetComponent<Button>().interactable = false;
        button.onDown();
        Assert.Equal(3, button.icon.transform.localPosition.y);
        Assert.Equal(1, downs);
        scene.Tap("SoundButton");
        // The tap reached a non-interactable button, so sound stays off at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
    }

    [Fact]
    public void FlashTogglesTheColourEachPeriodUntilReset()
    {
        Scene scene = new Scene();
        CustomButton button = scene.Find("NoAdsButton").GetComponent<CustomButton>();
        Image image = button.GetComponent<Image>();

        button.startFlash(0.5f);
        // A 0.5 s period is 30 frames: the colour is red after 1 and after 21 frames in all, and
        // white again after 41.
        scene.Frames(1);
        Assert.Equal(Color.red, image.color);
        scene.Frames(20);
        Assert.Equal(Color.red, image.color);
        scene.Frames(20);
        Assert.Equal(Color.white, image.color);

        button.resetFlash();
        Assert.False(button.isFlashing());
        scene.Frames(40);
        Assert.Equal(Color.white, image.color);
    }

    [Fact]
    public void ToggleSilencesSoundsAndShowsTheLine()
    {
        Scene scene = new Scene();
        CustomSoundManager sound = scene.game.soundManager;

        scene.Tap("SoundButton");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(scene.Find("Line").activeSelf);
        Assert.Equal(Color.red, scene.Find("SoundButton").GetComponent<Image>().color);
        sound.PlaySound(CustomSoundEntry.BUTTON);
        Assert.Equal(0, this.Count("sound BUTTON pitch 1"));

        scene.Tap("SoundButton");
        Assert.False(scene.Find("Line").activeSelf);
        Assert.Equal(Color.white, scene.Find("SoundButton").GetComponent<Image>().color);
        sound.PlaySound(CustomSoundEntry.BUTTON);
        Assert.Equal(1, this.Count("sound BUTTON pitch 1"));
    }

    [Fact]
    public void PitchedSoundTakesAFreeSourceElseTheFirst()
    {
        Scene scene = new Scene();
        CustomSoundManager sound = scene.game.soundManager;

        // Source 0 is busy, so the sound goes to source 1; once both are busy source 0 is taken
        // and set to pitch 2, while the default source keeps pitch 1.
        sound.pitchSources[0].isPlaying = true;
        sound.PlaySound(CustomSoundEntry.RUBY_COLLECT, 1.5f);
        Assert.Equal(1, sound.pitchSources[0].pitch);
        Assert.Equal(1.5f, sound.pitchSources[1].pitch);
        Assert.Equal(1, this.Count("sound RUBY_COLLECT pitch 1.5"));

        sound.pitchSources[1].isPlaying = true;
        sound.PlaySound(CustomSoundEntry.RUBY_COLLECT, 2f);
        Assert.Equal(2, sound.pitchSources[0].pitch);
        Assert.Equal(1, sound.sourceDefault.pitch);
    }
}

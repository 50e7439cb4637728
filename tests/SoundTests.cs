/*
 * Tests the sound and music volumes, NTSound and NTMusic, through the menu's settings panel, the
 * mute buttons beside the level sliders and the game's sound button; the Play constructor sets
 * both volumes to 1 first.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SoundTests : Play
{
    [Fact]
    public void SoundPanelMutesKeepingTheVolumeAndUnmutesRestoringIt()
    {
        Open("Menu");
        Do("press Settings");
        Assert.True(Find<Toggle>("SoundToggle").isOn);
        Do("slide SoundVolume 0.7");
        // Muting zeroes both the volume and its slider, yet the 0.7 is kept and comes back on
        // unmute.
        Do("press SoundToggle");
        Assert.Equal(0f, NTSound.volume);
        Assert.Equal(0f, Find<Slider>("SoundVolume").value);
        Do("press SoundToggle");
        Assert.Equal(0.7f, NTSound.volume, 3);

        // Sliding music to 0 turns its toggle off, and the playing theme is reported at volume 0.
        Do("slide MusicVolume 0");
        Assert.False(Find<Toggle>("MusicToggle").isOn);
        Assert.Contains("music: theme at volume 0.00", Log);
        Do("press Close");
        Assert.False(Shown("SoundToggle"));
        // Raised elsewhere while muted here: reopening keeps it.
        Do("slide MusicLevel 0.4");
        Do("press Settings");
        Assert.Equal(0.4f, NTMusic.volume, 3);
    }

    [Fact]
    public void MuteButtonsMuteAndRestoreAndTheGameSlidersShowAndHide()
    {
        Open("Menu");
        Do("slide SoundLevel 0.4");
        Do("press SoundOnOff");
        Assert.Equal(0f, NTSound.volume);
        Assert.Contains("[SoundOnOff] b_sound_off", Engine.Screen());
        Do("press SoundOnOff");
        Assert.Equal(0.4f, NTSound.volume, 3);
        // After 4.5 seconds the level sliders hide themselves.
        Do("wait 4.5");
        Assert.False(Shown("SoundLevel"));

        Main.LoadSceneS("Game", false);
        Do("wait 0");
        Do("press SoundButton");
        // The game's sound slider opens at the volume set in the menu.
        Assert.Equal(0.4f, Find<Slider>("SoundSlider").value, 3);
        Do("slide SoundSlider 0.3");
        Assert.Equal(0.3f, NTSound.volume, 3);
        Do("press SoundButton");
        Assert.False(Shown("SoundSlider"));
    }

    [Fact]
    public void CanvasSlidersIsKeptAcrossScenesAndNotDoubled()
    {
        Open("Menu");
        GameObject canvas = GameObject.Find("CanvasSliders");
        AudioSource music = Find<AudioSource>("Music");
        Main.LoadSceneS("Game", false);
        Do("wait 0");
        Assert.Same(canvas, GameObject.Find("CanvasSliders"));
        Main.LoadSceneS("Menu", false);
        Do("wait 0");
        Assert.Same(canvas, GameObject.Find("CanvasSliders"));
        // After returning only one SoundOnOff is on screen, so the kept canvas is not joined by a
        // second one.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Engine.Screen(), "SoundOnOff"));
        Do("press MusicOnOff");
        // The music mute reaches the same AudioSource found in the first menu.
        Assert.Equal(0f, music.volume);
    }
}

/*
 * Tests for the scene-0 menu that is built from UI objects. They call ButtonNavigation's methods
 * directly, as the buttons' wiring would, and press Escape through the engine. They then check
 * which named objects are active, the PlayerPrefs keys and the ads state. A frame usually follows
 * a call so that the menu's per-frame code applies it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The UI-button menu of scene 0, pressed as its buttons are wired.</summary>
public class MenuPanelTests : GameTest
{
    [Fact]
    public void Play_shows_the_level_panel_escape_steps_back_and_the_locked_levels_open_once_cleared()
    {
        Start(0);
        var navigation = Find<ButtonNavigation>();
        // play() opens the level panel. Each Escape then steps one level back: from the levels to
        // the play button, then to the quit prompt, then back to the play button.
        navigation.play();
        Engine.Frame();
        Assert.True(Find("Levelbutton").activeSelf);
        Key(KeyCode.Escape);
        Assert.True(Find("playButton").activeSelf);
        Key(KeyCode.Escape);
        Assert.True(Find("Quitbutton").activeSelf);
        Assert.False(Find("playButton").activeSelf);
        Key(KeyCode.Escape);
        Assert.True(Find("playButton").activeSelf);
        Key(KeyCode.Escape);
        // No on the quit prompt returns to the play button and hides the prompt.
        navigation.No();
        Engine.Frame();
        Assert.True(Find("playButton").activeSelf);
        Assert.False(Find("Quitbutton").activeSelf);

        Assert.True(Find("buttonLevel2Lock").activeSelf && Find("buttonLevel3Lock").activeSelf);
        Assert.False(Find("buttonLevel2").activeSelf || Find("buttonLevel3").activeSelf);
        // The lock buttons follow the cleared keys. One frame after the keys are set, both levels
        // show unlocked.
        PlayerPrefs.SetInt("OneCleared", 1);
        PlayerPrefs.SetInt("TwoCleared", 1);
        Engine.Frame();
        Assert.True(Find("buttonLevel2").activeSelf && Find("buttonLevel3").activeSelf);
        Assert.False(Find("buttonLevel2Lock").activeSelf || Find("buttonLevel3Lock").activeSelf);

        navigation.Yes();
        Assert.True(Engine.QuitRequested);

        // The level panel is opened and then the scene is reloaded. The new scene starts on the
        // play button, and Escape still leads to the quit prompt.
        navigation.play();
        Start(0);
        Assert.True(Find("playButton").activeSelf);
        Assert.False(Find("Levelbutton").activeSelf);
        Key(KeyCode.Escape);
        Assert.True(Find("Quitbutton").activeSelf);
    }

    [Fact]
    public void A_level_button_hides_the_menu_and_the_ads_and_counts_the_progress_until_the_scene_loads()
    {
        Start(0);
        var navigation = Find<ButtonNavigation>();
        navigation.level_2();
        Assert.DoesNotContain(navigation.DisableObjects, o => o.activeSelf);
        Assert.False(AdsManager.SharedObject().IsBannerShowing || AdsManager.SharedObject().IsInterstitialShowing);
        // The level button writes the level number, 2, under the key "abc".
        Assert.Equal(2, PlayerPrefs.GetInt("abc"));
        Assert.True(navigation.Level2Texture.activeSelf);
        Assert.Equal("Loading : 0%", navigation.loadingText2.text);
        // Four frames bring the loading bar to 30 %. Its slider is compared to 0.3 within three
        // decimal places, and six more frames load scene 2.
        Frames(4);
        Assert.Equal("Loading : 30%", navigation.loadingText2.text);
        Assert.Equal(0.3f, navigation.loadSlider2.value, 3);
        Frames(6);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void The_sound_buttons_flip_the_setting_its_icon_and_the_click_and_it_is_read_back_at_the_next_start()
    {
        Start(0);
        // soundOn() turns the sound off. It writes 1 to "Sound", shows the SoundOff icon, and
        // stops the click from playing.
        Find<ButtonNavigation>().soundOn();
        Engine.Frame();
        Assert.False(MenuControl.Issound);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Find("SoundOff").activeSelf);
        Assert.False(Find("SoundOn").activeSelf);
        Find<SoundPlay>().playSound();
        Assert.False(Find<SoundPlay>().audio.isPlaying);

        MenuControl.Issound = true;
        // Issound is static, so it is forced to true before the restart. The restart must read
        // "Sound" back and set it to false again.
        Start(0);
        Assert.False(MenuControl.Issound);
        Find<ButtonNavigation>().soundOff();
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.True(Find("SoundOn").activeSelf);
        Find<SoundPlay>().playSound();
        Assert.True(Find<SoundPlay>().audio.isPlaying);
    }

    [Fact]
    public void The_mission_buttons_leave_one_mission_on_and_the_links_open_the_store_and_share()
    {
        Start(0);
        var navigation = Find<ButtonNavigation>();
        navigation.Mission2();
        Assert.Equal(new[] { false, true, false }, navigation.MissionActive.Select(m => m.activeSelf));
        // Active switches on the mission's play panel and its two labels. Deactive3 then leaves
        // only the third texture on and hides all three play panels.
        navigation.Active();
        Assert.True(navigation.PlayMission1.activeSelf && navigation.Commando.activeSelf && navigation.Misiion.activeSelf);
        navigation.Deactive3();
        Assert.Equal(new[] { false, true, false }, new[] { navigation.PlayMissionTex2, navigation.PlayMissionTex3, navigation.PlayMissionTex4 }.Select(t => t.activeSelf));
        Assert.DoesNotContain(new[] { navigation.PlayMission1, navigation.PlayMission2, navigation.PlayMission3 }, p => p.activeSelf);
        // more() and Share() log what they open, and the log is checked for both lines.
        navigation.more();
        navigation.Share();
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Example+Developer", Log.ToString());
        Assert.Contains("Share: Defence Attacks com.example.defence.attack", Log.ToString());
    }

    [Fact]
    public void The_menu_shows_the_banner_and_an_interstitial_and_the_admob_object_follows_adsBlock()
    {
        Start(0);
        var ads = AdsManager.SharedObject();
        Assert.True(ads.IsInitialized && ads.IsBannerShowing && ads.IsInterstitialShowing);
        Assert.True(Find("admob").activeSelf);
        // Setting adsBlock to 0 hides the admob object on the next frame.
        PlayerPrefs.SetInt("adsBlock", 0);
        Engine.Frame();
        Assert.False(Find("admob").activeSelf);
    }
}

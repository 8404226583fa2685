/*
 * Tests for the menu drawn in immediate mode. They click GUI points and check which textures and
 * styled buttons are drawn, the PlayerPrefs values, the loaded level and whether a quit was
 * requested. A click and a key each run one frame, and an extra frame lets the menu redraw before
 * a drawing check.
 */
using UnityEngine;
using Xunit;

/// <summary>The immediate-mode main menu, clicked at its buttons' GUI points on a 1280 x 720 screen.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void Main_menu_shares_opens_the_store_switches_sound_and_music_and_asks_before_quitting()
    {
        Start(0);
        Assert.True(Drawn("logo"));
        Click(1200, 80);
        Assert.Contains("Share:", Log.ToString());
        Click(200, 470);
        Assert.Contains("OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", Log.ToString());
        // The button at (200, 580) flips the "SoundOn" string between "False" and "True".
        Click(200, 580);
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Click(200, 580);
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        // Setting "MusicOn" to "False" disables the menu's AudioSource on the next frame.
        PlayerPrefs.SetString("MusicOn", "False");
        Engine.Frame();
        Assert.False(Find<Menu>().GetComponent<AudioSource>().enabled);

        Key(KeyCode.Escape);
        Assert.True(Drawn("texQuit"));
        // The quit dialog's button at (860, 440) closes it, and its button at (400, 440) quits.
        Click(860, 440);
        Engine.Frame();
        Assert.False(Drawn("texQuit"));
        Key(KeyCode.Escape);
        Click(400, 440);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void Play_opens_the_level_grid_its_back_button_closes_it_and_level_1_launches_scene_1()
    {
        Start(0);
        Click(200, 360);
        Engine.Frame();
        // Button style 9 marks an open level slot, and the slot at (210, 210) is level 1. Closing
        // the grid with its back button stores 1 in adsBlock.
        Assert.True(ButtonDrawn(9, 210, 210));
        Click(100, 50);
        Engine.Frame();
        Assert.False(ButtonDrawn(9, 210, 210));
        Assert.Equal(1, PlayerPrefs.GetInt("adsBlock"));

        Click(200, 360);
        Click(210, 210);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(0, PlayerPrefs.GetInt("adsBlock"));
    }

    [Fact]
    public void A_locked_level_slot_is_drawn_locked_and_does_nothing()
    {
        Start(0);
        Click(200, 360);
        Engine.Frame();
        // Style 10 marks the locked slots of levels 2 and 3. Clicking them loads nothing, does not
        // open level 3's briefing, and leaves the grid up.
        Assert.True(ButtonDrawn(10, 490, 210));
        Assert.True(ButtonDrawn(10, 770, 210));
        Click(490, 210);
        Click(770, 210);
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.False(Find<Menu>().missionOn3);
        Assert.True(ButtonDrawn(9, 210, 210));
    }

    [Fact]
    public void Levels_2_and_3_unlock_from_the_cleared_missions_and_the_level_3_briefing_loads_scene_3()
    {
        PlayerPrefs.SetInt("OneCleared", 1);
        Start(0);
        Click(200, 360);
        // OneCleared makes the level 2 slot load scene 2 directly.
        Click(490, 210);
        Assert.Equal(2, Application.loadedLevel);

        PlayerPrefs.SetInt("TwoCleared", 1);
        Start(0);
        Click(200, 360);
        Click(770, 210);
        Engine.Frame();
        Assert.True(Drawn("missionTexture3"));
        // With TwoCleared set, the level 3 slot opens a briefing. Closing it at (1060, 120)
        // redraws the slot with style 12, and the briefing's button at (800, 530) loads scene 3.
        Click(1060, 120);
        Engine.Frame();
        Assert.True(ButtonDrawn(12, 770, 210));
        Click(770, 210);
        Click(800, 530);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void Escape_on_the_level_grid_or_the_level_3_briefing_returns_to_the_main_menu_without_the_quit_dialog()
    {
        PlayerPrefs.SetInt("TwoCleared", 1);
        Start(0);
        Click(200, 360);
        // Escape here returns to the logo without opening the quit dialog, and it stores 1 in
        // adsBlock as the back button does.
        Key(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Drawn("logo"));
        Assert.False(Drawn("texQuit"));
        Assert.Equal(1, PlayerPrefs.GetInt("adsBlock"));

        Click(200, 360);
        Click(770, 210);
        Key(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Drawn("logo"));
        Assert.False(Drawn("missionTexture3"));
        // Once the briefing is closed by Escape, clicking its launch point loads nothing.
        Click(800, 530);
        Engine.Frame();
        Assert.Equal(0, Application.loadedLevel);
    }
}

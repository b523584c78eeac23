/*
 * Drives the intro, loading screens and main menu through Play with scripted clicks, key presses,
 * slider moves and waits. It then checks scene changes, UI state, saved PlayerPrefs and the audio
 * mixer reached through Scenes.Mixer. Each test starts with Play.Run and continues the same run
 * with Play.Then. One test first reads the menu right after Host.Start and then runs it again with
 * steps.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Intro_hides_the_cursor_saves_default_volumes_and_leads_to_Loading_1_after_56_seconds()
    {
        // At 55 s the intro is still playing and has already hidden the cursor and saved the
        // default levels, -28 for Sound and -15 for SFX. Another 1.1 s reaches Loading_1, so the
        // switch falls between 55 and 56.1 s.
        var log = Play.Run("Loading_0", "wait 55");
        Assert.False(Cursor.visible);
        Assert.Equal(-28, PlayerPrefs.GetFloat("Sound"));
        Assert.Equal(-15, PlayerPrefs.GetFloat("SFX"));
        Assert.DoesNotContain("scene Loading_1", log);
        Assert.Contains("scene Loading_1", Play.Then("wait 1.1"));
    }

    [Fact]
    public void Intro_is_skipped_with_E()
    {
        // Pressing E one second in skips the rest of the intro.
        Play.Run("Loading_0", "wait 1", "press E");
        Assert.Equal("Loading_1", Engine.SceneName);
    }

    /// <summary>
    /// Each loading scene leads to its own next scene: Loading_1 to the main menu, Loading_2 to the
    /// tutorial and Loading_3 to the game.
    /// </summary>
    [Theory]
    [InlineData("Loading_1", "Scene_Main_Menu")]
    [InlineData("Loading_2", "Tuto")]
    [InlineData("Loading_3", "Scene_Jeu")]
    public void Loading_screen_shows_its_dots_and_loads_the_next_scene(string loading, string next)
    {
        // The first log snapshot must already list Canvas_Loading and Dot_1 for this scene, and
        // 0.1 s later the next scene must be loaded.
        Assert.Contains($"{loading} x1 | Canvas_Loading, Dot_1", Play.Run(loading, "wait 0"));
        Play.Then("wait 0.1");
        Assert.Equal(next, Engine.SceneName);
    }

    [Fact]
    public void Main_menu_buttons_open_and_close_their_parts_with_a_click_sound()
    {
        // Each menu part is checked through the log's list of active objects; for example, Options
        // shows Menu_Options, Image_Option and Panel_Parametres under Canvas_Menu.
        var log = Play.Run("Scene_Main_Menu", "click Options");
        Assert.Contains("Canvas_Menu, Menu_Options, Image_Option, Panel_Parametres", log);
        log = Play.Then("click Retour", "click Credits");
        Assert.Contains("Canvas_Menu, Menu_Credits", log);
        log = Play.Then("click Retour_Credits", "click Tutorial", "wait 0.1");
        Assert.Contains("Canvas_Menu, Menu_Principal", log);
        Assert.Equal(5, log.Split('\n').Count(l => l.Contains("MainMenu._click_Mouse: sound")));
        Assert.Contains("scene Loading_2", log);
        // Start and Exit are tested from fresh runs: Start goes to Loading_3 and Exit sets
        // Engine.Quit.
        Play.Run("Scene_Main_Menu", "click Start");
        Assert.Equal("Loading_3", Engine.SceneName);
        Play.Run("Scene_Main_Menu", "click Exit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void Options_tabs_show_one_panel_and_grey_the_other()
    {
        // GameObject.Find returns only objects active in the hierarchy, so Assert.Null means the
        // other panel is hidden. The selected tab is white and the other is grey, 0.5 on each
        // channel.
        Play.Run("Scene_Main_Menu", "click Options", "click Commandes");
        var grey = new Color(0.5f, 0.5f, 0.5f);
        Assert.Null(GameObject.Find("Panel_Parametres"));
        Assert.Equal(grey, Play.Find<Image>("Parametres").color);
        Assert.Equal(new Color(1, 1, 1), Play.Find<Image>("Panel_Commandes").color);
        Play.Then("click Parametres");
        Assert.Null(GameObject.Find("Panel_Commandes"));
        Assert.Equal(grey, Play.Find<Image>("Commandes").color);
        // Closing and reopening Options brings back the Parametres panel with Commandes grey,
        // whatever tab was open before.
        Play.Then("click Retour", "click Options");
        Assert.Equal(grey, Play.Find<Image>("Commandes").color);
        Assert.NotNull(GameObject.Find("Panel_Parametres"));
    }

    [Fact]
    public void Sound_sliders_set_the_mixer_and_the_saved_levels()
    {
        // Host.Start loads the menu without scripted steps, so the SFX slider can be compared with
        // the mixer before any change.
        Host.Start("Scene_Main_Menu");
        Scenes.Mixer.GetFloat("SFX_Volume", out var sfx);
        Assert.Equal(sfx, Play.Find<Slider>("Slider_SFX").value);
        // The slides set the music to -10 and SFX to -40. Both the mixer and the Sound and SFX
        // preferences must follow, and the SFX slider plays its test sound.
        var log = Play.Run("Scene_Main_Menu", "click Options", "slide Slider_Musique -10", "slide Slider_SFX -40");
        Scenes.Mixer.GetFloat("Music_Volume", out var music);
        Scenes.Mixer.GetFloat("SFX_Volume", out sfx);
        Assert.Equal((-10, -40), (music, sfx));
        Assert.Equal((-10, -40), (PlayerPrefs.GetFloat("Sound"), PlayerPrefs.GetFloat("SFX")));
        Assert.Contains("MainMenu._sliderSfxTest: sound", log);
        // Reloading the menu and starting the game must not leave a second SaveSound object
        // behind.
        SceneManager.LoadScene("Scene_Main_Menu");
        Play.Then("wait 0.1", "click Start", "wait 0");
        Assert.True(Engine.Objects.Count(o => o.name == "SaveSound") <= 1);
    }

    [Fact]
    public void Display_lists_each_resolution_once_selects_the_current_one_and_applies_the_choice()
    {
        // The list shows each resolution once, in increasing size, with 1920x1080 selected at
        // index 2 and full screen on.
        Play.Run("Scene_Main_Menu", "click Options");
        var dropdown = Play.Find<TMP_Dropdown>("Resolution");
        Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, dropdown.options.Select(o => o.text));
        Assert.Equal(2, dropdown.value);
        Assert.True(Screen.fullScreen);
        // Picking index 0 and turning FullScreen off must apply 1280x720 in a window.
        Play.Then("select Resolution 0", "toggle FullScreen off");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.False(Screen.fullScreen);
    }

    [Fact]
    public void Cursor_animates_in_the_menu_and_objects_follow_the_mouse()
    {
        // Between 0.2 and 0.4 s the cursor texture changes to another entry of
        // CursorRotation._textures.
        Play.Run("Scene_Main_Menu", "wait 0.2");
        var first = Cursor.current;
        // The mouse at 960, 540 puts FollowCursor at world (0, 0, 40). Moving it to 1920, 1080
        // must then move CustomCursor to positive x.
        Play.Then("wait 0.2", "mouse 960 540");
        Assert.NotEqual(first, Cursor.current);
        Assert.StartsWith("CursorRotation._textures[", Cursor.current.name);
        Assert.Equal(new Vector3(0, 0, 40), GameObject.Find("FollowCursor").transform.position);
        Play.Then("mouse 1920 1080");
        Assert.True(GameObject.Find("CustomCursor").transform.position.x > 0);
    }

    [Fact]
    public void Saved_levels_reach_the_mixer_from_the_intro_on_and_stay_across_scenes()
    {
        // The intro alone must push the saved defaults into the mixer within one second.
        Play.Run("Loading_0", "wait 1");
        Scenes.Mixer.GetFloat("Music_Volume", out var music);
        Scenes.Mixer.GetFloat("SFX_Volume", out var sfx);
        Assert.Equal((-28, -15), (music, sfx));
        // After skipping to the menu, the sliders open at the saved levels. A new SFX level set
        // there must still be in the mixer after loading the tutorial.
        Play.Then("press E", "wait 0.2", "click Options");
        Assert.Equal(-28, Play.Find<Slider>("Slider_Musique").value);
        Assert.Equal(-15, Play.Find<Slider>("Slider_SFX").value);
        Play.Then("slide Slider_SFX -40", "click Retour", "click Tutorial", "wait 0.2");
        Assert.Equal("Tuto", Engine.SceneName);
        Scenes.Mixer.GetFloat("SFX_Volume", out sfx);
        Assert.Equal(-40, sfx);
    }
}

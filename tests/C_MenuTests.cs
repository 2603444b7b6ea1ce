/*
 * Tests the menus through the host process: each test types clicks and waits, then checks the
 * sprite, sound and plugin lines the host prints. Tests that depend on saved progress first write
 * a prefs file with one key per mode, 0 to 3 in the order Cake, Cocktail, IceCream, Dradetec, each
 * holding the count of completed levels, and pass that file to the run.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

/// <summary>
/// The menus as a player uses them: each test starts the host, types clicks and reads what it shows.
/// </summary>
public class C_MenuTests
{
    [Fact]
    public void StartShowsMainMenuWithMusicAndPlugins()
    {
        // A single look right after start is enough; the plugins' startup lines are printed with
        // no click needed.
        string _output = C_HostRun.f_Run("look");
        Assert.Contains("[plugin] Create: base object made", _output);
        Assert.Contains("[analytics] Init: Firebase analytics would start", _output);
        Assert.Contains("sprite but_play ", _output);
        Assert.Contains("sound au_music_0 Audio/MenuMusic loop", _output);
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        // Clicking the on button mutes the listener and swaps in the off button; clicking off
        // restores volume 1 and the on button.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run("click but_soundOn; wait 1.5; look; click but_soundOff; wait 1.5; look"));
        Assert.Contains("listener volume 0.00", _looks[0]);
        Assert.Contains("sprite but_soundOff ", _looks[0]);
        Assert.DoesNotContain("sprite but_soundOn ", _looks[0]);
        Assert.Contains("listener volume 1.00", _looks[1]);
        Assert.Contains("sprite but_soundOn ", _looks[1]);
        Assert.DoesNotContain("sprite but_soundOff ", _looks[1]);
    }

    [Fact]
    public void RateSiteAndQuitCallThePlugin()
    {
        // The quit click ends the host, so the look typed after it never runs.
        string _output = C_HostRun.f_Run("click but_rate; wait 0.5; click but_site; wait 0.5; click but_quit; wait 0.5; look");
        Assert.Contains("[plugin] RateApp:", _output);
        Assert.Contains("[plugin] OpenSite:", _output);
        Assert.Contains("[plugin] AppTryExit:", _output);
        // Each command is echoed after a "> " prompt, so a missing "> look" shows that the program
        // ended first.
        Assert.DoesNotContain("> look", _output);
    }

    [Fact]
    public void PlayShowsModesAndMenuGoesBack()
    {
        // The play button swaps the main menu for the four mode buttons, and but_menu swaps them
        // back.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run("click but_play; wait 1.5; look; click but_menu; wait 1.5; look"));
        foreach (string _mode in new[] { "Cake", "Cocktail", "IceCream", "Dradetec" }) Assert.Contains("sprite mode_" + _mode + " ", _looks[0]);
        Assert.DoesNotContain("sprite but_play ", _looks[0]);
        Assert.Contains("sprite but_play ", _looks[1]);
        Assert.DoesNotContain("sprite mode_Cake ", _looks[1]);
    }

    [Fact]
    public void EachModeOpensItsLevelScreenAndBackReturns()
    {
        // Each mode adds one look on its level screen and one after back, giving eight looks in
        // mode order.
        string _commands = "click but_play; wait 1.5";
        foreach (string _mode in new[] { "Cake", "Cocktail", "IceCream", "Dradetec" })
            _commands += "; click mode_" + _mode + "; wait 1.5; look; click but_back; wait 1.5; look";
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(_commands));
        Assert.Equal(8, _looks.Count);
        for (int i = 0; i < 4; i++)
        {
            // Only the background whose number matches the mode's place in the list shows: Cake 0,
            // Cocktail 1, IceCream 2, Dradetec 3.
            for (int j = 0; j < 4; j++) Assert.Equal(i == j, _looks[2 * i].Contains("sprite selectLevels_bg_" + j + " "));
            Assert.Contains("sprite level_1 ", _looks[2 * i]);
            // Back returns to the mode screen, not to the main menu.
            Assert.Contains("sprite mode_Cake ", _looks[2 * i + 1]);
            Assert.DoesNotContain("sprite level_1 ", _looks[2 * i + 1]);
        }
    }

    [Fact]
    public void SavedProgressMarksLevelsAndArrowsPage()
    {
        string _prefs = C_HostRun.f_NewPrefs();
        // With Cake saved at 2 completed, levels 1 and 2 show done, level 3 is open with neither
        // mark, and levels 4 to 8 are locked.
        File.WriteAllText(_prefs, "0=2\n1=0\n2=0\n3=0\n");
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(C_HostRun.f_LevelScreen("Cake") + "look; click arrow_right; wait 1.5; look", _prefs));
        string _page1 = _looks[0], _page2 = _looks[1];
        Assert.Contains("sprite level_1_completed ", _page1);
        Assert.Contains("sprite level_2_completed ", _page1);
        Assert.DoesNotContain("sprite level_3_completed ", _page1);
        Assert.DoesNotContain("sprite level_3_lock ", _page1);
        for (int i = 1; i <= 8; i++)
        {
            // Page 1's slots show single digits 1 to 8, and every slot on page 2 is locked.
            Assert.Equal(i >= 4, _page1.Contains("sprite level_" + i + "_lock "));
            Assert.Contains("sprite level_" + i + "_number_1 SelectLevels/numbers/" + i + " ", _page1);
            Assert.Contains("sprite level_" + i + "_lock ", _page2);
        }
        // The right arrow shows only on the first page, the left only on the second.
        Assert.Contains("sprite arrow_right ", _page1);
        Assert.DoesNotContain("sprite arrow_left ", _page1);
        // Page 2 holds levels 9 to 16: slot 1 shows the digit 9 with its tens sprite hidden, slot
        // 2 shows 1 and 0 for 10, and slot 8 ends in 6 for 16.
        Assert.Contains("sprite level_1_number_1 SelectLevels/numbers/9 ", _page2);
        Assert.DoesNotContain("sprite level_1_number_10 ", _page2);
        Assert.Contains("sprite level_2_number_10 SelectLevels/numbers/1 ", _page2);
        Assert.Contains("sprite level_2_number_1 SelectLevels/numbers/0 ", _page2);
        Assert.Contains("sprite level_8_number_1 SelectLevels/numbers/6 ", _page2);
        Assert.Contains("sprite arrow_left ", _page2);
        Assert.DoesNotContain("sprite arrow_right ", _page2);
    }

    [Fact]
    public void LockedLevelStaysAndOpenLevelStarts()
    {
        // With fresh progress level 2 is locked, so its click leaves the level screen as it was;
        // level 1 opens the Cake room.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(C_HostRun.f_LevelScreen("Cake") + "click level_2; wait 1.5; look; click level_1; wait 1.5; look"));
        Assert.Contains("sprite level_2_lock ", _looks[0]);
        Assert.DoesNotContain("sprite room_bg_Cake ", _looks[0]);
        Assert.Contains("sprite room_bg_Cake ", _looks[1]);
        Assert.Contains("sprite but_pause ", _looks[1]);
        Assert.DoesNotContain("sprite level_1 ", _looks[1]);
    }

    [Fact]
    public void ProgressSavedInOneRunShowsInTheNext()
    {
        string _prefs = C_HostRun.f_NewPrefs();
        // A run that only quits still writes all four modes at 0 to the fresh file.
        C_HostRun.f_Run("quit", _prefs);
        string[] _saved = File.ReadAllLines(_prefs);
        foreach (string _key in new[] { "0", "1", "2", "3" }) Assert.Contains(_key + "=0", _saved);

        // Key 1 raised to 3 by hand shows on the Cocktail screen as three levels done, level 4
        // open and level 5 locked; the next run keeps the edited value.
        File.WriteAllText(_prefs, File.ReadAllText(_prefs).Replace("1=0", "1=3"));
        string _look = C_HostRun.f_Looks(C_HostRun.f_Run(C_HostRun.f_LevelScreen("Cocktail") + "look", _prefs))[0];
        Assert.Contains("sprite level_3_completed ", _look);
        Assert.DoesNotContain("sprite level_4_lock ", _look);
        Assert.Contains("sprite level_5_lock ", _look);
        Assert.Contains("1=3", File.ReadAllLines(_prefs));
    }
}

/*
 * Drives whole levels through the host process. Each test builds one command string from the
 * helpers below, runs it, splits the printed output into looks and checks the sprite, sound and
 * position lines in them. f_Start leads from the main menu into a level. f_CakeLayers, f_Cake and
 * f_AnyDish type the drags and clicks that build and serve a dish, and f_Line picks one line out
 * of a look. Waits in the strings let the game run before the next command, so their order and
 * length decide what state each look sees.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Playing a level from the host: serving each dish, winning, losing, pause, replay and next level.
/// </summary>
public class C_LevelTests
{
    private static string f_Start(string _mode, string _level = "level_1")
    {
        // The eight-second wait after the level click gives the level time to start before any
        // command that follows.
        return C_HostRun.f_LevelScreen(_mode) + "click " + _level + "; wait 8; ";
    }

    private static string f_Repeat(string _commands, int _count)
    {
        // Plain concatenation, so each copy must end with "; " to stay a separate command; a count
        // of 6 gives six copies back to back.
        return string.Concat(Enumerable.Repeat(_commands, _count));
    }

    private static string f_CakeLayers(float _stepWait = 4)
    {
        // Six drops of the tray's item on the cake table build the six layers the served-cake test
        // checks: cupBack, base, cream, two toppings and decoration.
        return "click client; wait 1.5; " + f_Repeat("drag plate_0 table_cake; wait " + _stepWait + "; ", 6);
    }

    private static string f_Cake(float _stepWait = 4)
    {
        // As in the served-cake test, three more seconds pass after the sixth layer before the
        // cake is dragged onto the client.
        return f_CakeLayers(_stepWait) + "wait 3; drag table_cake client; ";
    }

    /// <summary>
    /// Serves whichever dish was ordered: a drop anywhere adds the tray's item, the blender is there
    /// only for a cocktail and only the ordered dish is on the table.
    /// </summary>
    private static string f_AnyDish()
    {
        // Twelve rounds match the twelve drops the ice cream test needs; a cake or cocktail takes
        // fewer. All three tables are dragged because only the ordered dish's table is there.
        return "click client; wait 1.5; " + f_Repeat("drag plate_0 client; wait 4; click blender; wait 4; ", 12)
            + "drag table_cake client; drag table_cocktail client; drag table_icecream client; ";
    }

    private static string f_Line(string _look, string _start)
    {
        // A look with no such line gives an empty string, so Contains checks fail and
        // DoesNotContain checks pass rather than throwing on null.
        return _look.Split('\n').FirstOrDefault(l => l.StartsWith(_start)) ?? "";
    }

    [Fact]
    public void LevelStartsWithTimerCounterClientOrderAndHelper()
    {
        // The first look comes one second into the level, before the client has arrived; the
        // second, eight seconds in, sees the client standing and ordering.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(C_HostRun.f_LevelScreen("Cake") + "click level_1; wait 1; look; wait 7; look"));
        Assert.Contains("sprite room_bg_Cake ", _looks[0]);
        // Timer digits and the client counter are read from their sprite names; the counter starts
        // here at 2.
        Assert.Contains("sprite timer_digit_1 UI/Timer/number_2 ", _looks[0]);
        Assert.Contains("sprite timer_digit_2 UI/Timer/number_3 ", _looks[0]);
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_2 ", _looks[0]);
        // The timer and the pause button are pinned to the left and right screen edges.
        Assert.Contains("sprite timer_digit_0 UI/Timer/number_0 at (72, 660)", _looks[0]);
        Assert.Contains("sprite but_pause UI/Buttons/Pause at (1208, 660) [click]", _looks[0]);
        Assert.Contains("sound au_soundLoop Audio/Steps loop", _looks[0]);
        // The head is not yet at x 640 in the first look but is in the second, so the client walks
        // in during the wait.
        Assert.DoesNotContain("at (640, ", f_Line(_looks[0], "sprite client_head"));
        Assert.Contains("at (640, ", f_Line(_looks[1], "sprite client_head"));
        Assert.Contains("sprite bubble ", _looks[1]);
        Assert.Contains("sprite order_cake_decoration ", _looks[1]);
        Assert.Contains("click client ", _looks[1]);
        Assert.Contains("sprite finger UI/finger at (832, 636)", _looks[1]);
    }

    [Fact]
    public void ServedCakeSendsTheClientOutHappyAndTheNextComes()
    {
        // Looks: the tray after the client is clicked, the cake table after six layers, the client
        // just after serving, and the room ten seconds later.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Cake") + "click client; wait 1.5; look; "
            + f_Repeat("drag plate_0 table_cake; wait 4; ", 6) + "look; wait 3; drag table_cake client; wait 1.5; look; wait 10; look"));
        // Clicking the client puts a cup on the tray.
        Assert.Contains("sprite plate_0 Room/Cake/cups/", _looks[0]);
        foreach (string _layer in new[] { "cupBack", "base", "cream", "topping_0", "topping_1", "decoration" }) Assert.Contains("sprite table_cake_" + _layer + " ", _looks[1]);
        // Field 2 of a sprite line is the sprite path; a head path ending in 1 is the happy face,
        // against 2 for the sad one in the time-out test.
        Assert.EndsWith("1", f_Line(_looks[2], "sprite client_head").Split(' ')[2]);
        // Ten seconds after serving, the counter has dropped from 2 to 1 and the next client
        // stands at x 640 with a new cake order.
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_1 ", _looks[3]);
        Assert.Contains("at (640, ", f_Line(_looks[3], "sprite client_head"));
        Assert.Contains("sprite order_cake_cupBack ", _looks[3]);
    }

    [Fact]
    public void ServedCocktailUsesTheBlender()
    {
        // Two drops, then a blender click, then three more drops make the cocktail; the looks come
        // before the blender click, after it and after the last drop.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Cocktail") + "click client; wait 1.5; look plate_0_round; drag plate_0 table_cocktail; wait 6; drag plate_0 table_cocktail; wait 6; look; click blender; wait 8; look; "
            + f_Repeat("drag plate_0 table_cocktail; wait 5; ", 3) + "look; wait 3; drag table_cocktail client; wait 12; look"));
        // The cups' long plate shape shows alone.
        Assert.Contains("no active object named plate_0_round", _looks[0]);
        Assert.Contains("sprite blender Room/Cocktail/blender at (496, 420) [click]", _looks[1]);
        // Before the blender click the juice is absent; afterwards the blender is gone and the
        // juice shows.
        Assert.DoesNotContain("sprite table_cocktail_juicePart_0 ", _looks[1]);
        Assert.Contains("sprite table_cocktail_juicePart_0 ", _looks[2]);
        Assert.DoesNotContain("sprite blender ", _looks[2]);
        // The three drops after the blender add tube, decoration and fruit.
        foreach (string _layer in new[] { "tube", "decoration", "fruit" }) Assert.Contains("sprite table_cocktail_" + _layer + " ", _looks[3]);
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_1 ", _looks[4]);
    }

    [Fact]
    public void ServedIceCreamTakesScoopsWithTheSpoon()
    {
        // The look 0.4 seconds after the second drop catches the spoon with the first ball placed;
        // ten more drops, twelve in all, reach ball_2, jam_2, topping_5 and decoration_2.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("IceCream") + "click client; wait 1.5; drag plate_0 table_icecream; wait 5; look; drag plate_0 table_icecream; wait 0.4; look; wait 4.6; "
            + f_Repeat("drag plate_0 table_icecream; wait 5; ", 10) + "look; wait 3; drag table_icecream client; wait 12; look"));
        // Clicking the client puts a box on the tray.
        Assert.Contains("sprite plate_0 Room/IceCream/boxes/", _looks[0]);
        Assert.Contains("sprite spoon_front ", _looks[1]);
        Assert.Contains("sprite table_icecream_ball_0 ", _looks[1]);
        foreach (string _layer in new[] { "ball_2", "jam_2", "topping_5", "decoration_2" }) Assert.Contains("sprite table_icecream_" + _layer + " ", _looks[2]);
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_1 ", _looks[3]);
    }

    [Fact]
    public void DradetecClientOrdersAnyDishAndIsServed()
    {
        // The order may be any of the three dishes, so the test serves with f_AnyDish and checks
        // only that some dish was ordered and that the counter fell to 1.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Dradetec") + "look; " + f_AnyDish() + "wait 12; look"));
        Assert.Contains("sprite room_bg_Dradetec ", _looks[0]);
        Assert.Matches("sprite order_(cake|cocktail|icecream)_", _looks[0]);
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_1 ", _looks[1]);
    }

    [Fact]
    public void WinStopsTimerShowsWinScreenSavesAndNextLevelStarts()
    {
        string _prefs = C_HostRun.f_NewPrefs();
        // Two cakes meet level 1's quota of two clients; the looks come seven and ten seconds
        // after the second cake, then two seconds after clicking next.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Cake") + f_Cake() + "wait 12; " + f_Cake() + "wait 7; look; wait 3; look; click result_next; wait 2; look", _prefs));
        Assert.Contains("sprite resultMenu UI/Result/win_0 ", _looks[0]);
        Assert.Contains("sprite result_next ", _looks[0]);
        Assert.DoesNotContain("sprite result_replay ", _looks[0]);
        // The counter reads 0 on the win screen.
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_0 ", _looks[0]);
        // The last timer digit is the same three seconds apart, so the timer stopped at the win.
        Assert.Equal(f_Line(_looks[0], "sprite timer_digit_3"), f_Line(_looks[1], "sprite timer_digit_3"));
        // Key 0 holds the Cake mode's saved count, now one level completed.
        Assert.Contains("0=1", File.ReadAllLines(_prefs));
        Assert.DoesNotContain("sprite resultMenu ", _looks[2]);
        // The next level starts with its own timer, a quota of two again and the win screen gone.
        Assert.Contains("sprite timer_digit_2 UI/Timer/number_2 ", _looks[2]);
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_2 ", _looks[2]);
    }

    [Fact]
    public void LastLevelWinShowsLastArtWithoutNextButton()
    {
        string _prefs = C_HostRun.f_NewPrefs();
        // Cake saved at 15 completed opens the sixteenth level; arrow_right turns to the second
        // page, where slot level_8 is that level.
        File.WriteAllText(_prefs, "0=15\n1=0\n2=0\n3=0\n");
        // One cake per client, with shorter step waits and ten seconds after each cake for the
        // next client to come in.
        string _commands = C_HostRun.f_LevelScreen("Cake") + "click arrow_right; wait 0.5; click level_8; wait 8; " + f_Repeat(f_Cake(3.5f) + "wait 10; ", 6) + "look";
        string _look = C_HostRun.f_Looks(C_HostRun.f_Run(_commands, _prefs))[0];
        Assert.Contains("sprite resultMenu UI/Result/winLast_0 ", _look);
        Assert.Contains("sprite result_levels ", _look);
        Assert.DoesNotContain("sprite result_next ", _look);
        // Winning the last level still raises the saved count to 16, and the win screen offers
        // only the level list.
        Assert.Contains("0=16", File.ReadAllLines(_prefs));
    }

    [Fact]
    public void TimeOutMakesClientSadShowsLoseScreenAndSendsDroppedPlateBack()
    {
        // The long wait runs the level's time out as the plate is dropped on the client, so it is
        // not served and the first look finds the cup at (772, 120).
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Cake") + "click client; wait 149.8; drag plate_0 client; look; wait 3; look"));
        Assert.Contains("sprite plate_0 Room/Cake/cups/", _looks[0]);
        Assert.Contains("at (772, 120)", f_Line(_looks[0], "sprite plate_0 "));
        // Three seconds later the head path ends in 2, the sad face, and the lose screen offers
        // replay and the level list but not next.
        Assert.EndsWith("2", f_Line(_looks[1], "sprite client_head").Split(' ')[2]);
        Assert.Contains("sprite resultMenu UI/Result/lose_0 ", _looks[1]);
        Assert.Contains("sprite result_replay ", _looks[1]);
        Assert.Contains("at (856, 106)", f_Line(_looks[1], "sprite result_replay "));
        Assert.Contains("sprite result_levels ", _looks[1]);
        Assert.DoesNotContain("sprite result_next ", _looks[1]);
    }

    [Fact]
    public void OrderHeldWhenTimeRunsOutIsLetGoSoTheReplayServesOnlyByDragging()
    {
        // The finished cake's drag comes as time runs out. After replay the cake is built again,
        // and a click at (640, 700) must not serve it, so the counter stays at 2 until a real drag
        // brings it to 1.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Cake") + f_CakeLayers() + "wait 121.9; drag table_cake client; wait 3; click result_replay; wait 8; "
            + f_CakeLayers() + "wait 3; click 640 700; wait 12; look; drag table_cake client; wait 12; look"));
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_2 ", _looks[0]);
        Assert.Contains("sprite clientsCounter_number UI/Counter/number_1 ", _looks[1]);
    }

    [Fact]
    public void PauseStopsTimeAndSoundsAndPlayResumes()
    {
        // The pause comes one second into the level, while the client is still walking in.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(C_HostRun.f_LevelScreen("Cake") + "click level_1; wait 1; click but_pause; wait 1; look; wait 10; look; click pause_play; wait 1; look"));
        Assert.Contains("sprite pauseMenu UI/Pause/bg_0 ", _looks[0]);
        // Pausing stops the footsteps loop; resuming brings it back.
        Assert.DoesNotContain("sound au_soundLoop", _looks[0]);
        // The head's line, position included, stays the same through ten paused seconds and
        // changes within one second of play resuming.
        Assert.Equal(f_Line(_looks[0], "sprite client_head"), f_Line(_looks[1], "sprite client_head"));
        Assert.DoesNotContain("sprite pauseMenu ", _looks[2]);
        Assert.Contains("sound au_soundLoop Audio/Steps loop", _looks[2]);
        Assert.NotEqual(f_Line(_looks[1], "sprite client_head"), f_Line(_looks[2], "sprite client_head"));
    }

    [Fact]
    public void ReplayFromPauseRestartsTheLevel()
    {
        // Twenty seconds into the level, replay from the pause menu puts the timer back to its
        // starting digits.
        string _look = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Cake") + "click client; wait 20; click but_pause; wait 1; click pause_replay; wait 2; look"))[0];
        Assert.DoesNotContain("sprite pauseMenu ", _look);
        Assert.Contains("sprite timer_digit_2 UI/Timer/number_3 ", _look);
        Assert.Contains("sprite timer_digit_3 UI/Timer/number_0 ", _look);
        Assert.Contains("sound au_soundLoop Audio/Steps loop", _look);
    }

    [Fact]
    public void LevelScreenButtonsLeaveResultAndPauseAndTheNextLevelStartsClean()
    {
        // After 153 seconds the level has timed out and result_levels leaves the result screen;
        // the second start is left through the pause menu; the third start is paused to check that
        // no menu stays from before.
        List<string> _looks = C_HostRun.f_Looks(C_HostRun.f_Run(f_Start("Cake") + "click client; wait 153; click result_levels; wait 2; look; "
            + "click level_1; wait 1; click but_pause; wait 1; click pause_levels; wait 2; look; click level_1; wait 1; click but_pause; wait 1; look"));
        Assert.Contains("sprite level_1 ", _looks[0]);
        Assert.DoesNotContain("sprite resultMenu ", _looks[0]);
        Assert.Contains("sprite level_1 ", _looks[1]);
        Assert.DoesNotContain("sprite pauseMenu ", _looks[1]);
        Assert.Contains("sprite pauseMenu ", _looks[2]);
        Assert.DoesNotContain("sprite resultMenu ", _looks[2]);
        // The third look is taken while paused, so the footsteps loop must be silent.
        Assert.DoesNotContain("sound au_soundLoop", _looks[2]);
    }
}

/*
 * Runs the host with the plugins argument, which opens the plugin test screen, and clicks its
 * buttons by screen point in columns at x 106, 319, 532, 745 and 1171, then checks the line each
 * plugin call prints.
 */
using Xunit;

/// <summary>
/// The plugin test screen: each button, clicked at its screen point, makes its plugin call.
/// </summary>
public class C_PluginTests
{
    [Fact]
    public void EveryButtonMakesItsCall()
    {
        // The point (319, 300) is clicked twice, turning the banner background on and then off,
        // which the order check below depends on.
        string _output = C_HostRun.f_Run("click 106 540; click 106 420; click 106 300; click 106 180; click 319 540; click 319 420; "
            + "click 319 300; click 319 300; click 319 180; click 319 60; click 532 540; click 745 540; click 1171 660; click 1171 540; click 1171 420", null, "plugins");
        foreach (string _line in new[] { "RateApp:", "OpenSite:", "MoreGames:", "ToastShow:", "BannerShow:", "BannerHide:", "BannerSetGravity:", "InterstitialShow:" })
            Assert.Contains("[plugin] " + _line, _output);
        Assert.Contains("banner background on", _output);
        Assert.True(_output.IndexOf("banner background on") < _output.IndexOf("banner background off"));
        Assert.Matches(@"\[plugin\] BannerSetBackgroundColor: banner background colour #[0-9A-F]{6}\n", _output);
        Assert.Contains("NOT SHOW REWARDED -> key=rewardKeyTest value=rewardValueTest", _output);
        Assert.Contains("[plugin] PopupsShow: would show popup Test popup \"title\" \"mess\" [ok]\n", _output);
        Assert.Contains("[ok] [cancel]\n", _output);
        Assert.Contains("[ok] [cancel] [laiter]\n", _output);
    }

    [Fact]
    public void TryExitEndsTheProgram()
    {
        // The exit call ends the program, so the look after it is never echoed.
        string _output = C_HostRun.f_Run("click 1171 300; look", null, "plugins");
        Assert.Contains("[plugin] AppTryExit:", _output);
        Assert.DoesNotContain("> look", _output);
    }
}

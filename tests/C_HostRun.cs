using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Starts the host as the player would (its own process, so the game's once-only static setup runs
/// once), types the commands and returns what it printed. Each run gets its own PlayerPrefs file
/// unless one is given, so progress can be carried from one run to the next.
/// </summary>
public static class C_HostRun
{
    public static string f_NewPrefs()
    {
        return Path.Combine(Path.GetTempPath(), "cafe-prefs-" + Guid.NewGuid().ToString("N") + ".txt");
    }

    public static string f_Run(string _commands, string _prefs = null, string _args = "")
    {
        ProcessStartInfo _info = new ProcessStartInfo("dotnet", "\"" + typeof(C_Host).Assembly.Location + "\" " + _args)
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        _info.Environment["CAFE_PLAYERPREFS"] = _prefs ?? f_NewPrefs();
        using (Process _process = Process.Start(_info))
        {
            _process.StandardInput.Write(_commands.Replace("; ", "\n") + "\n");
            _process.StandardInput.Close();
            string _output = _process.StandardOutput.ReadToEnd();
            _process.WaitForExit();
            return _output;
        }
    }

    /// <summary>
    /// The commands that go from the main menu to a mode's level screen.
    /// </summary>
    public static string f_LevelScreen(string _mode)
    {
        return "click but_play; wait 1.5; click mode_" + _mode + "; wait 1.5; ";
    }

    /// <summary>
    /// The output of each look, in the order typed.
    /// </summary>
    public static List<string> f_Looks(string _output)
    {
        List<string> _looks = new List<string>();
        foreach (string _part in _output.Split("\n> "))
            if (_part.StartsWith("look")) _looks.Add(_part);
        return _looks;
    }
}

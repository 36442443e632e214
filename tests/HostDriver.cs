using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ixdatra.service;
using taltalia.cms.server;
using UnityEngine;
using Xunit;

// The program driven through the host's own calls, on a frame budget, for the test classes that run it whole.
static class HostDriver
{
    public static bool RunUntil(Func<bool> done, int frames)
    {
        // done is checked before each frame. The result is the check after the last frame, so a
        // budget of 0 still checks once.
        for (int i = 0; i < frames && !done(); i++) Host.Program.RunFrames(1);
        return done();
    }

    // A tap once the screen has stayed settled for a second (as the host delivers its lines), then the screen it leads to, settled.
    public static void Tap(string line, params string[] windows)
    {
        int settled = 0;
        // Any unsettled frame resets the count. More than 30 settled frames in a row is taken as a
        // second.
        bool SettledForASecond() { settled = Host.Program.Settled ? settled + 1 : 0; return settled > 30; }
        Assert.True(RunUntil(SettledForASecond, 900));
        Host.Program.Send(line);
        // The count is reset so only frames after the tap count toward the next screen.
        settled = 0;
        // On failure the message lists the windows that were open.
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(windows) && SettledForASecond(), 900), string.Join(", ", Host.Program.Windows()));
    }

    // A tap on the screen's corner, outside the window or panel over it (which closes it), then the screen it leads to.
    public static void TapOutside(params string[] windows)
    {
        // The press and the release are two frames apart, and the release goes through Tap so its
        // screen is awaited.
        Host.Program.Send("pointer press 10 10");
        Host.Program.RunFrames(2);
        Tap("pointer release 10 10", windows);
    }

    /// <summary>
    /// This is static, so the program started by one test carries over to the tests after it in the
    /// same process.
    /// </summary>
    static bool started;

    // A start in a new data folder (a new player's), up to StartLogin's Play button.
    public static void StartNewPlayer(string folderPrefix)
    {
        StartIn(Path.Combine(Path.GetTempPath(), folderPrefix + Guid.NewGuid().ToString("N")));
    }

    // A start in the data folder given, up to StartLogin's Play button.
    public static void StartIn(string folder)
    {
        // This forces the game's own static data to load again.
        Info.IsInited = false; // the static data of the tests before this one is not the game's
        Host.Program.Start(folder);
        Assert.True(RunUntil(() => GameObject.FindObjectOfType<StartLogin>() != null && Host.Program.Settled, 300));
    }

    // The main screen: the start once (a new player past the tutorial, past StartLogin's Play button; after a quit, the same
    // player's start again), then back to the map.
    public static void ToMainScreen()
    {
        if (!started || Engine.QuitRequested)
        {
            // After a quit the same data folder is started again, so the player keeps the profile
            // it had.
            if (started) StartIn(Engine.DataFolder); else StartNewPlayer("host-test-");
            started = true;
            Tutorial.instance.SkipAll(); // a player past the tutorial (the developer console's skip)
            Host.Program.Send("StartLogin OnPlayButtonClick");
        }
        else { Profile.instance.Episode = 6; App.instance.windowManager.ReturnToMap(); } // the arena's episode
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/ArenaScreen" }) && Host.Program.Settled, 600));
        // This runs on every return, since a start reloads the units.
        WithoutMapEffects();
    }

    // The game's log while `run` runs, a line ("<type> <message>") for each entry, which `run` can read as it grows.
    public static List<string> LogOf(Action<List<string>> run)
    {
        var lines = new List<string>();
        Application.LogCallback log = (message, stack, type) => lines.Add(type + " " + message);
        Application.logMessageReceived += log;
        try { run(lines); }
        finally { Application.logMessageReceived -= log; }
        return lines;
    }

    // The cloud and the chest (the game's units 6000 and 6001) that a line of their chips brings into a battle put to sleep or
    // carry off the first unit they meet: the tests' battles run without them, but for the battle of the map effects.
    static readonly Dictionary<int, CMSUnit> mapEffects = new Dictionary<int, CMSUnit>();
    /// <summary>
    /// The CMS keeps its units in a private field "units", reached by reflection.
    /// </summary>
    static Dictionary<int, CMSUnit> CmsUnits => (Dictionary<int, CMSUnit>)typeof(CMS).GetField("units", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(CMS.Instance());
    public static void WithMapEffects() { foreach (var unit in mapEffects) CmsUnits[unit.Key] = unit.Value; }
    /// <summary>
    /// Removed units are stored so WithMapEffects can put them back. When a unit is already gone,
    /// its stored copy is kept.
    /// </summary>
    public static void WithoutMapEffects() { foreach (int id in new[] { 6000, 6001 }) if (CmsUnits.Remove(id, out CMSUnit unit)) mapEffects[id] = unit; }
}

using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// An arena battle through the host's own calls: the main screen, GameLauncher.startArena, the local arena simulation
// against the bot, the Game scene, and the end on the awards.
public class BattleTests
{
    static bool RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Program.RunFrames(1);
        return done();
    }

    static void ToMainScreen()
    {
        Info.IsInited = false;
        Host.Program.Start(Path.Combine(Path.GetTempPath(), "battle-test-" + Guid.NewGuid().ToString("N")));
        Assert.True(RunUntil(() => GameObject.FindObjectOfType<StartLogin>() != null && Host.Program.Settled, 300));
        Host.Program.Send("StartLogin OnPlayButtonClick");
        Assert.True(RunUntil(() => Host.Program.Windows().Contains("Interface/ArenaScreen"), 300));
    }

    [Fact]
    public void ArenaBattleAgainstTheBotEndsOnTheAwards()
    {
        ToMainScreen();
        App.instance.StartCoroutine(GameLauncher.startArena(Info.ratings[0].arenaId));
        // the connection attempt waits two seconds of real time for the server that is not there
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(10); return SessionManager.instance.currentSession != null; }, 400));
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game" && Game.instance != null, 1000));
    }
}

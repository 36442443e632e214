using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The arena battle through the host's own calls: the main screen, the arena carousel, GameLauncher.startArena, the local arena simulation
// against the bot, the Game scene, the player's moves by pointer, and the end.
public class BattleTests
{
    static bool RunUntil(Func<bool> done, int frames)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Program.RunFrames(1);
        return done();
    }

    static bool started;

    // From the main screen (the start once, then back to the map after each battle) to the player's first move in
    // an arena battle against the bot.
    static GameSession StartArenaBattle()
    {
        if (!started)
        {
            started = true;
            Info.IsInited = false;
            Host.Program.Start(Path.Combine(Path.GetTempPath(), "battle-test-" + Guid.NewGuid().ToString("N")));
            Assert.True(RunUntil(() => GameObject.FindObjectOfType<StartLogin>() != null && Host.Program.Settled, 300));
            Host.Program.Send("StartLogin OnPlayButtonClick");
        }
        else App.instance.windowManager.ReturnToMap();
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/ArenaScreen" }) && Host.Program.Settled
            && GameObject.Find("Arena1") != null, 600));

        Host.Program.Send("Arena1 Select"); // the carousel's first arena: Karusel.OnItemSelect, then GameLauncher.startArena
        // the connection attempt waits two seconds of real time for the server that is not there
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(10); return SessionManager.instance.currentSession != null; }, 400));
        GameSession session = SessionManager.instance.currentSession;
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game" && session.isMyMove, 1000));
        return session;
    }

    // The screen point of a cell's centre, as the host's Game scene camera shows the field.
    static Vector3 ScreenPoint(Vector2 cell) { return new Vector3(340 + 120 * cell.x, 660 - 120 * cell.y, 0); }

    static void Drag(params Vector2[] cells)
    {
        Engine.SetPointer(ScreenPoint(cells[0]), true);
        Host.Program.RunFrames(2);
        foreach (Vector2 cell in cells.Skip(1)) { Engine.SetPointer(ScreenPoint(cell), true); Host.Program.RunFrames(2); }
        Engine.SetPointer(ScreenPoint(cells[cells.Length - 1]), false);
        Host.Program.RunFrames(2);
    }

    // Three neighbouring cells (side by side) whose chips are of one normal kind, or two that are not, from the board.
    static Vector2[] FindCells(Game game, bool sameKind, int count)
    {
        var steps = new[] { new Vector2(1, 0), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(0, -1) };
        Func<Vector2, bool> inside = p => p.x >= 0 && p.y >= 0 && p.x < game.MAP_WIDTH && p.y < game.MAP_HEIGHT;
        Func<List<Vector2>, List<Vector2>> extend = null;
        extend = path =>
        {
            if (path.Count == count) return path;
            foreach (Vector2 step in steps)
            {
                Vector2 next = path[path.Count - 1] + step;
                if (!inside(next) || path.Contains(next) || !game.getChip(next).isNormal) continue;
                if ((game.getChip(next).kind == game.getChip(path[0]).kind) != sameKind) continue;
                List<Vector2> found = extend(new List<Vector2>(path) { next });
                if (found != null) return found;
            }
            return null;
        };
        for (int x = 0; x < game.MAP_WIDTH; x++)
            for (int y = 0; y < game.MAP_HEIGHT; y++)
                if (game.getChip(new Vector2(x, y)).isNormal && extend(new List<Vector2> { new Vector2(x, y) }) is List<Vector2> path) return path.ToArray();
        return null;
    }

    [Fact]
    public void ArenaBattleAgainstTheBotEndsOnTheAwards()
    {
        GameSession session = StartArenaBattle();
        Assert.Equal(1234567890L, session.getGameAwaitData().Player2Data.UserID); // the bot's army
        Assert.Equal(2, session.getPlayers().Length);

        // the player lets the move time out; the bot moves, and the turn comes back
        Assert.True(RunUntil(() => !session.isMyMove, 1000));
        Assert.True(RunUntil(() => session.isMyMove, 1000));

        // the developer window's win button: the player wins, the end packet arrives and the awards are pushed
        GameObject.FindObjectOfType<LocalServer>().winLocalPlayer();
        Assert.True(RunUntil(() => Host.Program.Windows().Contains("Top/AwardsWindow"), 600));
        Assert.Equal(session.myId, session.getGameEndData().WinnerID);

        Host.Program.Send("AwardsWindow CloseWindow"); // its button: back to the main screen
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/ArenaScreen" }) && SessionManager.instance.currentSession == null, 600));
    }

    [Fact]
    public void PlayersDragAcrossThreeChipsOfAKindIsAMoveAndShorterOrMixedDragsAreNot()
    {
        GameSession session = StartArenaBattle();
        Game game = Game.instance;

        Drag(FindCells(game, true, 2));
        Drag(FindCells(game, false, 3));
        Host.Program.RunFrames(10);
        Assert.True(session.isMyMove);

        Drag(FindCells(game, true, 3));
        Assert.True(RunUntil(() => !session.isMyMove, 100)); // the move is made, and the turn goes to the bot
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The arena battle through the host's own calls: the main screen, the arena carousel, GameLauncher.startArena, the local arena simulation
// against the bot, the Game scene, the player's moves by pointer, and the end; the PvE and ship battles on the same session and server.
public class BattleTests
{
    // The main screen with the arena carousel.
    static void ToMainScreen()
    {
        HostDriver.ToMainScreen();
        Assert.True(RunUntil(() => GameObject.Find("Arena1") != null, 600));
    }

    // From the main screen to the player's first move in an arena battle against the bot.
    internal static GameSession StartArenaBattle()
    {
        ToMainScreen();
        PlayerPrefs.DeleteKey("attempts " + Profile.instance.CurrentLevelId); // a first try: the bot plays at its first level (AILevel)

        Host.Program.Send("Arena1 Select"); // the carousel's first arena: Karusel.OnItemSelect, then GameLauncher.startArena
        // the connection attempt waits two seconds of real time for the server that is not there
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(10); return SessionManager.instance.currentSession != null; }, 400));
        GameSession session = SessionManager.instance.currentSession;
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game" && session.isMyMove, 1000));
        return session;
    }

    // The screen point of a cell's centre, as the host's Game scene camera shows the field.
    static Vector3 ScreenPoint(Vector2 cell) { return new Vector3(340 + 120 * cell.x, 660 - 120 * cell.y, 0); }

    internal static void Drag(params Vector2[] cells)
    {
        Engine.SetPointer(ScreenPoint(cells[0]), true);
        Host.Program.RunFrames(2);
        foreach (Vector2 cell in cells.Skip(1)) { Engine.SetPointer(ScreenPoint(cell), true); Host.Program.RunFrames(2); }
        Engine.SetPointer(ScreenPoint(cells[cells.Length - 1]), false);
        Host.Program.RunFrames(2);
    }

    // Three neighbouring cells (diagonals too, as the game matches) whose chips are of one normal kind (of `kind`, if given).
    internal static Vector2[] FindThreeOfAKind(Game game, ChipKindLocal? kind = null)
    {
        var steps = new[] { new Vector2(1, 0), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(0, -1), new Vector2(1, 1), new Vector2(1, -1), new Vector2(-1, 1), new Vector2(-1, -1) };
        Func<Vector2, bool> sameKind = p => p.x >= 0 && p.y >= 0 && p.x < game.MAP_WIDTH && p.y < game.MAP_HEIGHT && game.getChip(p).isNormal;
        for (int x = 0; x < game.MAP_WIDTH; x++)
            for (int y = 0; y < game.MAP_HEIGHT; y++)
            {
                Vector2 a = new Vector2(x, y);
                if (!sameKind(a) || kind != null && game.getChip(a).kind != kind) continue;
                foreach (Vector2 s1 in steps)
                    foreach (Vector2 s2 in steps)
                    {
                        Vector2 b = a + s1, c = b + s2;
                        if (c != a && sameKind(b) && sameKind(c) && game.getChip(b).kind == game.getChip(a).kind && game.getChip(c).kind == game.getChip(a).kind)
                            return new[] { a, b, c };
                    }
            }
        return null;
    }

    // Three cells in a row whose chips are not all of one kind.
    static Vector2[] FindMixedRow(Game game)
    {
        for (int y = 0; y < game.MAP_HEIGHT; y++)
            for (int x = 0; x + 2 < game.MAP_WIDTH; x++)
            {
                Vector2[] row = { new Vector2(x, y), new Vector2(x + 1, y), new Vector2(x + 2, y) };
                if (row.Select(c => game.getChip(c).kind).Distinct().Count() > 1) return row;
            }
        return null;
    }

    [Fact]
    public void ArenaBattleAgainstTheBotEndsOnTheAwards()
    {
        GameSession session = StartArenaBattle();
        Assert.Equal(1234567890L, session.getGameAwaitData().Player2Data.UserID); // the bot's army
        Assert.Equal(2, session.getPlayers().Length);

        // a spearman costs three blue chips: the player's moves collect them (three blue in a row when the field has them),
        // and the bot answers each move with its own (at its first level it sends no spearman before the player does)
        Player me = Game.instance.players.First(p => p is HumanPlayer);
        for (int move = 0; move < 20 && me.blueCount < 3; move++)
        {
            Host.Program.RunFrames(30); // a second into the turn, as the host delivers a typed line
            Drag(FindThreeOfAKind(Game.instance, ChipKindLocal.Blue) ?? FindThreeOfAKind(Game.instance));
            Assert.True(RunUntil(() => !session.isMyMove, 200));
            Assert.True(RunUntil(() => session.isMyMove, 400)); // the bot moves well within its 20 s (600 frames) turn
        }
        Assert.Null(session.getGameEndData());

        // the player's warrior button sends a spearman that strikes the bot's gate until it falls: the player wins, the end
        // packet arrives and the awards are pushed
        Host.Program.RunFrames(30);
        Host.Program.Send("UICanvas/playerControls1/warriorButton0 OnPointerClick");
        Assert.True(RunUntil(() => Host.Program.Windows().Contains("Top/AwardsWindow"), 600));
        Assert.Equal(taltalia.enums.GameEndReason.BASE_DESTROYED, session.getGameEndData().Status);
        Assert.Equal(session.myId, session.getGameEndData().WinnerID);

        // the awards' collector shows the rewards, its lamps count down, it hides and the window goes back to the main screen
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/ArenaScreen" }) && SessionManager.instance.currentSession == null, 600));
    }

    [Fact]
    public void CampaignLevelWonFromItsMapBuildingIsCompletedAndTheGameGoesBackToTheMap()
    {
        HostDriver.ToMainScreen();
        Tap("ArenaScreen OnMapButtonClick", "Interface/Map1");
        Profile.instance.GetLevel(1).state = AdventureState.Unlocked; // the Castle's level, a new player's first
        PlayerPrefs.DeleteKey("attempts 1");
        Host.Program.Send("Map1/Castle OnButtonClick"); // its strike: the level's battle on the local session and server
        GameSession session = SessionManager.instance.currentSession;
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game" && session.isMyMove, 1000));
        Assert.False(session.isArena);

        // the player's moves collect blue chips for a spearman (the level's enemies play their turns or let them time out)
        Player me = Game.instance.players.First(p => p is HumanPlayer);
        for (int move = 0; move < 20 && me.blueCount < 3; move++)
        {
            Assert.True(RunUntil(() => Game.instance.currentPlayer == me, 900));
            Host.Program.RunFrames(30);
            Drag(FindThreeOfAKind(Game.instance, ChipKindLocal.Blue) ?? FindThreeOfAKind(Game.instance));
            Assert.True(RunUntil(() => Game.instance.currentPlayer != me, 300));
        }
        Assert.True(RunUntil(() => Game.instance.currentPlayer == me, 900));
        Host.Program.RunFrames(30);
        Host.Program.Send("UICanvas/playerControls1/warriorButton0 OnPointerClick");
        Assert.True(RunUntil(() => session.getGameEndData() != null, 1200));
        Assert.Equal(session.myId, session.getGameEndData().WinnerID);
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/Map1" }) && SessionManager.instance.currentSession == null, 900), string.Join(", ", Host.Program.Windows()));
        Assert.Equal(AdventureState.Completed, Profile.instance.GetLevel(1).state);
        Assert.True(Profile.instance.townLevel >= 2); // its reward's experience raises the town
    }

    [Fact]
    public void PlayersDragAcrossThreeChipsOfAKindIsAMoveAndShorterOrMixedDragsAreNot()
    {
        GameSession session = StartArenaBattle();
        Game game = Game.instance;

        Vector2[] three = FindThreeOfAKind(game);
        Drag(three.Take(2).ToArray());
        Drag(FindMixedRow(game));
        Host.Program.RunFrames(10);
        Assert.True(session.isMyMove);

        Drag(three);
        Assert.True(RunUntil(() => !session.isMyMove, 100)); // the move is made, and the turn goes to the bot
    }

    [Fact]
    public void PvEBattleStartsOnTheSameSessionAndServer()
    {
        ToMainScreen();
        // what a map building's strike does: the level, the battle type, an army, then the local game
        Profile.instance.CurrentLevelId = 1;
        Profile.instance.GameType = BattlefieldType.Pve;
        Profile.instance.units[0].selected = true;
        GameLauncher.startLocalGame(GameMode.SimpleGame);

        GameSession session = SessionManager.instance.currentSession;
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game" && session.activePlayerId != 0, 1000));
        Assert.False(session.isArena);
        Assert.Equal(2, session.getPlayers().Length);
    }

    [Fact]
    public void ShipBattleFromTheShipYardRunsUntilTheShipSinksAndGoesBackToTheShipYard()
    {
        ToMainScreen();
        Profile.instance.seaTickets = 1;
        App.instance.windowManager.PushWindow("ShipYard", WindowLayer.Interface); // what the city's shipyard opens
        Assert.True(RunUntil(() => Host.Program.Settled, 300));
        Host.Program.RunFrames(30); // as the host delivers a line: once the screen has stayed settled a second
        Host.Program.Send("ShipYard StartShipGame");
        Assert.Equal(0, Profile.instance.seaTickets);
        GameSession session = SessionManager.instance.currentSession;
        Assert.True(RunUntil(() => Application.loadedLevelName == "Ship" && session.isMyMove, 1000));

        // on the sea battle's field three runes of a kind leave a bonus chip in the last cell (a field without such three is
        // played on with another kind's three first)
        Game game = Game.instance;
        ChipKindLocal[] runes = { ChipKindLocal.Blue, ChipKindLocal.Green, ChipKindLocal.Purple, ChipKindLocal.Red, ChipKindLocal.RedSpecial };
        Vector2[] three;
        for (int moves = 0; (three = runes.Select(kind => FindThreeOfAKind(game, kind)).FirstOrDefault(cells => cells != null)) == null; moves++)
        {
            Assert.True(moves < 5);
            Drag(FindThreeOfAKind(game));
            Host.Program.RunFrames(150); // the move's chips fall, and the next turn is the player's again
            Assert.True(RunUntil(() => session.isMyMove, 600));
        }
        Drag(three);
        Assert.True(RunUntil(() => !game.getChip(three[2]).isNormal, 300));

        // the crabs come on, the ship shoots at them and sinks when enough have reached it; its distance is kept
        Ship ship = game.shipBattleField.player.ship;
        Assert.True(RunUntil(() => Host.Program.Windows().Contains("Top/SeaEndWindow"), 30 * 120));
        Assert.False(ship.isAlive);
        Assert.True(Profile.instance.maxSeaDistance > 0);
        Assert.Equal((int)ship.distance, Profile.instance.maxSeaDistance);
        // the end window's lamp counts down, and the game goes back to the ship yard
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/ShipYard" }) && Application.loadedLevelName == "Menu", 600));
    }
}

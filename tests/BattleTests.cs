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

    // A spearman costs three blue chips: the player's moves collect them (three blue in a row when the field has them), and
    // the others answer each move with their own within `othersTurnFrames` (an arena's bot, a level's enemies).
    static void CollectASpearmansChips(GameSession session, int othersTurnFrames = 400)
    {
        Player me = Game.instance.players.First(p => p is HumanPlayer);
        for (int move = 0; move < 20 && me.blueCount < 3; move++)
        {
            Host.Program.RunFrames(30); // a second into the turn, as the host delivers a typed line
            Drag(FindThreeOfAKind(Game.instance, ChipKindLocal.Blue) ?? FindThreeOfAKind(Game.instance));
            Assert.True(RunUntil(() => !session.isMyMove, 200));
            Assert.True(RunUntil(() => session.isMyMove, othersTurnFrames)); // an arena bot well within its 20 s (600 frames) turn
        }
    }

    // Three neighbouring cells (diagonals too, as the game matches) whose chips are of one normal kind (of `kind`, if given);
    // orSpecial: after the first, special chips too (the sea battle's bonus chips, which the line explodes).
    internal static Vector2[] FindThreeOfAKind(Game game, ChipKindLocal? kind = null, bool orSpecial = false)
    {
        var steps = new[] { new Vector2(1, 0), new Vector2(0, 1), new Vector2(-1, 0), new Vector2(0, -1), new Vector2(1, 1), new Vector2(1, -1), new Vector2(-1, 1), new Vector2(-1, -1) };
        Func<Vector2, bool> inField = p => p.x >= 0 && p.y >= 0 && p.x < game.MAP_WIDTH && p.y < game.MAP_HEIGHT;
        Func<Vector2, bool> sameKind = p => inField(p) && game.getChip(p)?.isNormal == true; // (a cell of a chip that has gone is empty until the next falls)
        for (int x = 0; x < game.MAP_WIDTH; x++)
            for (int y = 0; y < game.MAP_HEIGHT; y++)
            {
                Vector2 a = new Vector2(x, y);
                if (!sameKind(a) || kind != null && game.getChip(a).kind != kind) continue;
                Func<Vector2, bool> continues = p => sameKind(p) && game.getChip(p).kind == game.getChip(a).kind || orSpecial && inField(p) && game.getChip(p)?.isNormal == false;
                foreach (Vector2 s1 in steps)
                    foreach (Vector2 s2 in steps)
                    {
                        Vector2 b = a + s1, c = b + s2;
                        if (c != a && continues(b) && continues(c))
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

        CollectASpearmansChips(session); // (at its first level the bot sends no spearman before the player does)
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
    public void FirstMapsLevelsWonInOrderFromTheirBuildingsAreCompletedUnlockTheNextAndPayTheirOwnRewards()
    {
        HostDriver.ToMainScreen();
        for (int level = 1; level <= 4; level++) Profile.instance.GetLevel(level).state = level == 1 ? AdventureState.Unlocked : AdventureState.Locked; // a new player's
        UnitProfile spearman = Profile.instance.GetUnitById(5001);
        (spearman.count, spearman.selected) = (2, true); // and army
        Profile.instance.currentLevelReward = null; // the arena's reward, which a test's battle given up before its end leaves
        Tap("ArenaScreen OnMapButtonClick", "Interface/Map1");
        Assert.DoesNotContain(LogOf(log =>
        {
            foreach (var (building, level) in new[] { ("Castle", 1), ("Portal", 2), ("Strike", 3) })
            {
                Assert.Equal(AdventureState.Unlocked, Profile.instance.GetLevel(level).state);
                PlayerPrefs.DeleteKey("attempts " + level); // a first try: the level's bot holds its units back until the player sends one
                int gold = Profile.instance.gold;
                Host.Program.RunFrames(30); // the map settled, as the host delivers a typed line
                Host.Program.Send("Map1/" + building + " OnButtonClick"); // its strike: the level's battle on the local session and server
                GameSession session = SessionManager.instance.currentSession;
                Assert.True(RunUntil(() => Application.loadedLevelName == "Game" && session.isMyMove, 1000));
                Assert.False(session.isArena);

                CollectASpearmansChips(session, 900); // (the level's enemies play their turns or let them time out)
                Host.Program.RunFrames(30);
                Host.Program.Send("UICanvas/playerControls1/warriorButton0 OnPointerClick");
                Assert.True(RunUntil(() => session.getGameEndData() != null, 1200));
                Assert.Equal(session.myId, session.getGameEndData().WinnerID);
                Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/Map1" }) && SessionManager.instance.currentSession == null, 900), string.Join(", ", Host.Program.Windows()));
                Assert.Equal(AdventureState.Completed, Profile.instance.GetLevel(level).state);
                Assert.Equal(AdventureState.Unlocked, Profile.instance.GetLevel(level + 1).state);
                // its own win reward (`wr`): the second level's is not the first's
                Assert.Equal(gold + Profile.instance.GetLevel(level).basedata.winReward.resources.Where(r => r.resource.kind == ResourceKind.Gold).Sum(r => r.resource.count), Profile.instance.gold);
            }
        }), line => line.StartsWith(nameof(LogType.Exception))); // nor at the battles' ends
        Assert.True(Profile.instance.townLevel >= 2); // the first level's experience raises the town
    }

    [Fact]
    public void WarriorButtonVanishesWithItsLastUnit()
    {
        HostDriver.ToMainScreen();
        UnitProfile spearman = Profile.instance.GetUnitById(5001);
        (spearman.count, spearman.selected) = (1, true); // the army's last spearman
        GameSession session = StartArenaBattle();
        CollectASpearmansChips(session);
        Host.Program.RunFrames(30);
        WarriorButton button = GameUI.instance.playerControls1.warriorButton0;
        Host.Program.Send("UICanvas/playerControls1/warriorButton0 OnPointerClick");
        Assert.True(RunUntil(() => !button.gameObject.activeSelf, 90)); // its vanishing played, it is gone: no more spearmen to send
        Assert.Equal(0, spearman.count);
        (spearman.count, spearman.selected) = (2, true); // the army the other battles start with

        // the console turns the running spearman into a mouse: with no enemy in its reach it runs on
        Race race = Game.instance.battleField.races[0];
        Assert.True(RunUntil(() => race.created_units.Count > 0 && race.created_units[0].state == UnitState.run, 100));
        App.instance.GetComponentInChildren<DeveloperWindow>(true).TransformUnitToMouse(new GameObject("mouse", typeof(Animator), typeof(AttackCollision)));
        Assert.Equal(UnitState.run, race.created_units[0].state);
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
    public void ShipBattleRunsThroughItsBonusAndChestLinesUntilTheShipSinksAndGoesBackToTheShipYard()
    {
        ToMainScreen();
        HostDriver.WithMapEffects(); // the server summons the chest and the cloud (units 6001 and 6000) into the sea battle too
        Profile.instance.seaTickets = 1;
        Assert.DoesNotContain(LogOf(log =>
        {
            Tap("ArenaScreen OnCityButtonClick", "Interface/City");
            Tap("City/Shipyard OnButtonClick", "Interface/ShipYard");
            Host.Program.Send("ShipYard StartShipGame");
            Assert.Equal(0, Profile.instance.seaTickets);
            GameSession session = SessionManager.instance.currentSession;
            Assert.True(RunUntil(() => Application.loadedLevelName == "Ship" && session.isMyMove, 1000));
            Assert.Null(App.instance.windowManager.GetWindow("ShipYard")); // the animated load popped the windows it took down

            // on the sea battle's field three chests or dreaminess chips summon their unit, which the sea has no field for, and
            // three runes of a kind leave a bonus chip in the last cell (a field without such three is played on with another
            // kind's three first)
            Game game = Game.instance;
            for (int moves = 0; !log.Any(l => l.Contains("SummonedUnitData") && (l.Contains("\"TemplateID\": 6001") || l.Contains("\"TemplateID\": 6000"))); moves++)
                PlayOn(log, moves, FindThreeOfAKind(game, ChipKindLocal.Chest) ?? FindThreeOfAKind(game, ChipKindLocal.Dreaminess));
            ChipKindLocal[] runes = { ChipKindLocal.Blue, ChipKindLocal.Green, ChipKindLocal.Purple, ChipKindLocal.Red, ChipKindLocal.RedSpecial };
            Vector2[] three;
            for (int moves = 0; (three = runes.Select(kind => FindThreeOfAKind(game, kind)).FirstOrDefault(cells => cells != null)) == null; moves++)
                PlayOn(log, moves);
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
        }), line => line.StartsWith(nameof(LogType.Exception)));
    }

    // A move of the sea battle (the line given, or any three; the player's `moves`-th on the way to a line), whose next turn is
    // the player's again once the server has started it (the game's log tells) and the move's chips have fallen.
    static void PlayOn(List<string> log, int moves, Vector2[] line = null)
    {
        Assert.True(moves < 30);
        int turns = log.Count(l => l.Contains("GameTurnStartData"));
        Drag(line ?? FindThreeOfAKind(Game.instance) ?? FindThreeOfAKind(Game.instance, orSpecial: true));
        Assert.True(RunUntil(() => log.Count(l => l.Contains("GameTurnStartData")) > turns, 600));
        Host.Program.RunFrames(30);
    }
}

/*
 * Exercises the server's arena rules offline: each test builds a LocalArenaGame from two fighters,
 * gives each a recording Peer, calls the game's methods directly and then reads the packets the
 * peers received. Timers advance only while Run steps engine frames, so timeouts, the turn start
 * after a move's events and the core timer's effect countdown all happen inside Run. The static
 * constructor has to run first: it writes a small CMS file, loads it and creates the frame-driven
 * fiber scheduler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ixdatra.enums;
using ixdatra.model;
using ixdatra.network;
using ixdatra.service;
using ixdatra.serverModelFakes;
using taltalia.enums;
using taltalia.field;
using taltalia.field.events;
using taltalia.interfaces;
using taltalia.model;
using taltalia.network.data;
using UnityEngine;
using Xunit;

// The tests share the engine stand-in's frame loop and the game's singletons: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The offline battle server: LocalArenaGame (the server's ArenaGame rules) with CMS data read by the CMS loader
// and PoolFiber timers run by FiberScheduller frames. LocalServer itself does not compile yet (it needs Server,
// CommandFactory, Profile and the bot army generators), so the game is driven through the calls LocalServer makes.
public class ArenaServerTests
{
    class Peer : ClientPeer
    {
        /// <summary>
        /// Every packet sent to this peer and every error reported to it, in arrival order; tests
        /// read the newest packet of a type through Last.
        /// </summary>
        public readonly List<IData> Packets = new List<IData>();
        public PeerState? State;
        public void SendData(params IData[] data) { Packets.AddRange(data); }
        public void SendError(ErrorCode err, int sub1, int sub2) { Packets.Add(new ErrorCodeData { ErrorID = err, Param1 = sub1, Param2 = sub2 }); }
        public void SetState(PeerState state) { State = state; }
        /// <summary>
        /// Returns null when no packet of that type has arrived, and the tests assert that null to
        /// show something was not sent.
        /// </summary>
        public T Last<T>() where T : IData { return Packets.OfType<T>().LastOrDefault(); }
    }

    static ArenaServerTests()
    {
        // Gives each test run its own folder, so the cms.json written below never mixes with
        // another run's files.
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "arena-tests-" + Guid.NewGuid().ToString("N"));
        // Test CMS data: turns of 1 s, a loss at 2 failed turns, an arenaWaitingForSlowDev of 2,
        // and a level 1 tower of 100 HP that NewFighter gives every fighter.
        File.WriteAllText(Utils.GetCachedAssetsPath("cms.json"),
            "{\"Config\":{\"ArenaRoundDurationSec\":1,\"ArenaRoundFailCountLose\":2,\"arenaWaitingForSlowDev\":2}," +
            "\"Towers\":[{\"Level\":1,\"HP\":100,\"Armor\":0}]}");
        FileIO.init();
        ServerCmsLoader.init(new CachableResourceLoader("cms.json", "config/cms", null));
        CMS.Instance().SetLoadEndEvent(_ => { });
        CMS.Instance().load();
        CMSDataHolder.saveOriginalData(CMS.Instance());
        new GameObject("fibers").AddComponent<FiberScheduller>();
        Engine.RunFrame();
    }

    static void Run(float seconds)
    {
        // Steps whole frames until their summed FrameStep reaches seconds, so Run(1.2f) covers one
        // elapsed second of timers with a margin, but not two.
        for (float t = 0; t < seconds; t += Engine.FrameStep)
            Engine.RunFrame();
    }

    static Fighter NewFighter(long id, Peer peer)
    {
        var f = new Fighter { ID = id, army = new SharedArmy { OwnerID = id, Units = new Dictionary<int, SharedServerUnit>(), Wallet = new SharedWallet() } };
        // Tower is set through reflection; a null peer marks the fighter as a bot instead of
        // giving it a connection.
        typeof(Fighter).GetProperty("Tower").SetValue(f, CMS.Instance().GetTower(1));
        if (peer != null)
            f.SetConnection(peer);
        else
            typeof(Fighter).GetProperty("IsBOT").SetValue(f, true);
        return f;
    }

    static readonly ChipKind[] Colors = { ChipKind.Blue, ChipKind.Green, ChipKind.Purple, ChipKind.Red };

    // a board with one line (Blue at 23, 24, 25) and no two other neighbours alike, as LocalServer's chip preset
    static ChipKind[] Preset() => Enumerable.Range(0, 36).Select(n => {
        // n runs row by row: x = n / 6 + 1 and y = n % 6 + 1, so n = 9 is x 2, y 4, inside the
        // Blue line; every other cell takes its colour from the parities of x and y.
        int x = n / 6 + 1, y = n % 6 + 1;
        return x == 2 && y >= 3 && y <= 5 ? ChipKind.Blue : Colors[(x % 2) * 2 + y % 2];
    }).ToArray();

    static LocalArenaGame NewGame(Fighter f1, Fighter f2, ChipKind[] preset, bool normalGame = true)
    {
        // Both settings are static and are read by the constructor. The preset is cleared
        // afterwards so that later games are not built on it, while isNormalGame stays until the
        // next NewGame sets it.
        LocalArenaGame.isNormalGame = normalGame;
        LocalArenaGame.chipSequencePreset = preset;
        var game = new LocalArenaGame(f1, f2, LocalArenaGame.makeArenaPool(0), ArenaGameType.multiplayer);
        LocalArenaGame.chipSequencePreset = null;
        return game;
    }

    /// <summary>
    /// Cells come back in the order given, and that order is the selection path a turn is judged
    /// on.
    /// </summary>
    static List<BeardmanFieldCell> Cells(ArenaGame game, params int[] ids) => ids.Select(game.GetCell).ToList();

    [Fact]
    public void GameAgainstTheBotGoesFromAwaitToStartATurnAndTheEnd()
    {
        var peer = new Peer();
        Fighter me = NewFighter(7, peer), bot = NewFighter(1234567890L, null);
        var game = NewGame(me, bot, Preset());

        game.ScheduleReadyTimeout();
        var await = peer.Last<GameAwaitData>();
        // The await packet carries the whole 6×6 board and the units in fighter order, with the
        // player first.
        Assert.Equal(36, await.Cells.Count);
        Assert.Equal(ChipKind.Blue, await.Cells.Single(c => c.Index == 24).Kind);
        Assert.Equal(new long[] { 7, 1234567890L }, await.Units.Select(u => u.OwnerID));

        // Only the human readies, and the start still follows without the bot readying.
        game.SetIAmReady(me);
        var start = peer.Last<GameStartData>();
        Assert.Equal(7, start.TurnID);

        game.DoTurn(me, Cells(game, 23, 24, 25));
        var turn = peer.Last<GameTurnData>();
        Assert.Equal(new[] { 23, 24, 25 }, turn.Events.OfType<EvtUsedCell>().Select(e => e.Index));
        Assert.Equal(36, turn.Cells.Count);
        Assert.Equal(3, me.army.Wallet.GetCount(ChipKind.Blue));

        // The next turn waits for the move's event delay: CalculateEventsDelay gives milliseconds,
        // /1000f turns them into seconds, and 0.2 s is added as a margin.
        Assert.Null(peer.Last<GameTurnStartData>());
        Run(BeardmanGameLogic.CalculateEventsDelay(turn.Events) / 1000f + 0.2f);
        Assert.Equal(bot.ID, peer.Last<GameTurnStartData>().TurnID);

        // Leaving ends the game at once with the opponent as the winner and returns the peer to
        // the ARENA state.
        game.DoLeave(me);
        var end = peer.Last<GameEndData>();
        Assert.Equal(GameEndReason.YOU_LEAVED, end.Status);
        Assert.Equal(bot.ID, end.WinnerID);
        Assert.Equal(PeerState.ARENA, peer.State);
    }

    [Fact]
    public void TurnsBeforeTheStartOutOfTurnOrAgainstTheRulesAreRefused()
    {
        Peer p1 = new Peer(), p2 = new Peer();
        Fighter f1 = NewFighter(1, p1), f2 = NewFighter(2, p2);
        var game = NewGame(f1, f2, Preset());

        game.DoTurn(f1, Cells(game, 23, 24, 25));
        Assert.Equal(ErrorCode.ACTION_BLOCKED, p1.Last<ErrorCodeData>().ErrorID);

        game.SetIAmReady(f1);
        game.SetIAmReady(f2);
        Assert.Equal(1, p2.Last<GameStartData>().TurnID);

        game.DoTurn(f2, Cells(game, 23, 24, 25));
        Assert.Equal(ErrorCode.NOT_YOUR_TURN, p2.Last<ErrorCodeData>().ErrorID);

        // The path 23, 25 skips a cell, so it breaks, and no turn is played or sent.
        game.DoTurn(f1, Cells(game, 23, 25, 24));
        Assert.Equal(ErrorCode.CELL_SELECTION_FAILED, p1.Last<ErrorCodeData>().ErrorID);
        Assert.Null(p1.Last<GameTurnData>());

        game.DoTurn(f1, Cells(game, 23, 24, 25));
        Assert.NotNull(p2.Last<GameTurnData>());
    }

    [Fact]
    public void MissedTurnsLoseTheGameOnTheCoreTimer()
    {
        Peer p1 = new Peer(), p2 = new Peer();
        Fighter f1 = NewFighter(1, p1), f2 = NewFighter(2, p2);
        var game = NewGame(f1, f2, null);
        game.SetIAmReady(f1);
        game.SetIAmReady(f2);
        // Who moves first is read from active rather than assumed, because the board here comes
        // from the game and not from a preset.
        Fighter first = game.active, second = game.GetOpponent(first);
        Assert.Equal(1, p1.Last<GameStartData>().TurnTime);

        // One core tick takes secondsCycle from 1 to 0, so the turn times out, passes to the
        // second fighter, and gives the first fighter its first failed turn.
        Run(1.2f);
        Assert.Equal(second.ID, p1.Last<GameTurnTimeoutData>().TurnID);
        Assert.Equal(1, first.FailedTurns);

        // The next 2.2 s cover the second fighter's timed-out turn and the first fighter's second
        // miss, which reaches the loss count of 2.
        Run(2.2f);
        var end = (second == f1 ? p1 : p2).Last<GameEndData>();
        Assert.Equal(GameEndReason.TURNS_FAILED, end.Status);
        Assert.Equal(second.ID, end.WinnerID);
    }

    [Fact]
    public void NobodyReadyInTimeEndsTheGame()
    {
        Peer p1 = new Peer(), p2 = new Peer();
        var game = NewGame(NewFighter(1, p1), NewFighter(2, p2), null);

        game.ScheduleReadyTimeout();
        // Nobody readies, and the 2.2 s run outlasts the 2 s values in the test data, so the game
        // ends without ever starting.
        Run(2.2f);

        Assert.Equal(GameEndReason.CLIENT_READY_FAILED, p2.Last<GameEndData>().Status);
        Assert.Null(p1.Last<GameStartData>());
    }

    [Fact]
    public void ShipGameLineOfThreeLeavesALevelOneBonusOnItsLastCell()
    {
        var peer = new Peer();
        Fighter me = NewFighter(7, peer), bot = NewFighter(1234567890L, null);
        // With normalGame set to false the ship game is built, and there a line of three leaves a
        // bonus chip.
        var game = NewGame(me, bot, Preset(), normalGame: false);
        game.SetIAmReady(me);

        game.DoTurn(me, Cells(game, 23, 24, 25));

        // Events[3] comes after the line's three used-cell events, and its bonus lands on 25, the
        // last cell of the path as given.
        var bonus = Assert.IsType<EvtNewKindForShipGame>(peer.Last<GameTurnData>().Events[3]);
        Assert.Equal((25, ChipKind.BlueBonus, 1), (bonus.Index, bonus.Kind, bonus.BonusLevel));
        Assert.Equal(ChipKind.BlueBonus, game.GetCell(25).Kind);
    }

    /// <summary>
    /// Its ID, 77, is the one the hero test's RequestHeroAbility asks for.
    /// </summary>
    class HeroAbility : taltalia.abilities.logic.AbilityLogic { public HeroAbility() : base(77, 100, null) { } }

    [Fact]
    public void HerosAbilityReachesAUnitThatHasJustDied()
    {
        Peer p1 = new Peer(), p2 = new Peer();
        Fighter f1 = NewFighter(1, p1), f2 = NewFighter(2, p2);
        var hero = new ixdatra.model.Hero { Template = new taltalia.cms.server.CMSHero { ID = 11 }, HP = 100, Attack = 7 };
        hero.AddAbility(new HeroAbility(), null);
        typeof(Fighter).GetProperty("Hero").SetValue(f1, hero);
        var game = NewGame(f1, f2, Preset());
        var unit = new SharedArenaUnit { OwnerID = 2, HP = 1, MaxHP = 1, Type = ArenaUnitType.UNIT };
        game.AddUnitToBattle(unit);
        game.OnUnitReduceHP(unit, 5); // it dies, and is among the dead that a hero's ability still reaches
        // The target is named only by the dead unit's ID, and the used-ability packet shows that
        // the request went through.
        game.DoHeroAbility(f1, new RequestHeroAbility { ID = 77, Targets = new List<SharedUnitTarget> { new SharedUnitTarget { ID = unit.ID } } });
        Assert.NotNull(p1.Last<HeroUsedAbilityData>());
    }

    static SharedArenaUnit AddUnit(ArenaGame game, long ownerId, double hp = 100)
    {
        // Attack 10 is the base the bite test reduces: 10 × (1 − 0.3) = 7.
        var unit = new SharedArenaUnit { OwnerID = ownerId, HP = hp, MaxHP = 100, Attack = 10, Type = ArenaUnitType.UNIT };
        game.AddUnitToBattle(unit);
        return unit;
    }

    [Fact]
    public void GroupHealHealsByTheLivingRangeAndAtItsOwnersDeathAtMostItsTargets()
    {
        var game = NewGame(NewFighter(1, new Peer()), NewFighter(2, new Peer()), Preset());
        var heal = new ixdatra.model.abilities.HealGroup(5, 100, new Dictionary<string, string> {
            { "HealthRestore", "10" }, { "HealthRestoreDead", "50" }, { "TargetMaxDead", "1" }, { "DeadHealth", "0.5" }, { "ResurrectCount", "1" } });
        // With MaxHP 100 the living range restores 10, taking first from 10 to 20; at the healer's
        // death 50 is restored, taking first to 70, and TargetMaxDead 1 leaves second at 10.
        SharedArenaUnit healer = AddUnit(game, 1), first = AddUnit(game, 1, hp: 10), second = AddUnit(game, 1, hp: 10);

        heal.OnUse(game, healer, new List<SharedUnitTarget> { new SharedUnitTarget { Unit = first } }, null);
        Assert.Equal(20, first.HP, 3); // a healer that has never died: the living range, 10%

        heal.OnOwnerDeath(game, healer);
        Assert.Equal((70, 10), (first.HP, second.HP)); // at its death the dead range, 50%, to one unit only
    }

    [Fact]
    public void SleepAndStunEndOnTheCoreTimerAndTheZombieWorkersBiteWeakensItsTarget()
    {
        Fighter f1 = NewFighter(1, new Peer()), f2 = NewFighter(2, new Peer());
        var game = NewGame(f1, f2, Preset());
        game.SetIAmReady(f1);
        game.SetIAmReady(f2);
        SharedArenaUnit attacker = AddUnit(game, 1), slept = AddUnit(game, 2), stunned = AddUnit(game, 2), bitten = AddUnit(game, 2);
        var duration = new Dictionary<string, string> { { "Duration", "1" } };

        // Each attack applies an effect of Duration 1. The core timer brings it to 0 on its next
        // tick, runs its end handler and drops it, so after 1.2 s both states are NORMAL and the
        // attack is back to 10.
        new ixdatra.model.abilities.SleepAttack(6, 100, duration).OnAttackEvent(game, attacker, slept, 5);
        new ixdatra.model.abilities.Stun(7, 100, duration).OnAttackEvent(game, attacker, stunned, 5);
        new ixdatra.model.abilities.ZombieWorkerAttack(8, 100, new Dictionary<string, string> { { "DamageReductionMul", "0.3" }, { "Duration", "1" } }).OnAttackEvent(game, attacker, bitten, 5);
        Assert.Equal((UnitStateType.SLEPT, UnitStateType.STUNNED), (slept.StateType, stunned.StateType));
        Assert.Equal(7, bitten.GetAttackDamage(), 3);

        Run(1.2f);
        Assert.Equal((UnitStateType.NORMAL, UnitStateType.NORMAL), (slept.StateType, stunned.StateType));
        Assert.Equal(10, bitten.GetAttackDamage(), 3);
    }
}

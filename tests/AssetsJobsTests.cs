/*
 * Exercises assorted game and interface code, each test on its own small setup: arena abilities
 * inside a LocalArenaGame, PoolFiber timers, boss heroes, gate choice, sea spawning rules, the
 * chips map, app config, windows, developer settings, warning fades, list filling and small
 * widgets. Frames are pushed by Engine.RunFrame wherever timing, Awake or deferred destruction
 * matters. The arena tests reuse the CMS data and scheduler set up by ArenaServerTests. Tests that
 * change statics or PlayerPrefs put them back before asserting, so a failing assert leaves no
 * state behind for the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using core.model.fakes;
using ExitGames.Concurrency.Fibers;
using ixdatra.enums;
using ixdatra.model;
using ixdatra.model.abilities.heroes;
using ixdatra.network;
using ixdatra.service;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.model;
using taltalia.network.data;
using UnityEngine;
using Xunit;

// Jobs of 001_Assets/src/Assets (all but its Scripts folder): the arena abilities run by the offline server's
// ArenaGame, the fake Photon fibers, boss data for local games, gates, sea battle spawning rules, file I/O, version check.
public class AssetsJobsTests
{
    /// <summary>
    /// Keeps only sent packets; errors and state changes are dropped, since no test here checks
    /// them.
    /// </summary>
    class Peer : ClientPeer
    {
        public readonly List<IData> Packets = new List<IData>();
        public void SendData(params IData[] data) { Packets.AddRange(data); }
        public void SendError(ErrorCode err, int sub1, int sub2) { }
        public void SetState(PeerState state) { }
    }

    // the CMS data, the data folder and the FiberScheduller that the arena server tests set up
    static AssetsJobsTests() { RuntimeHelpers.RunClassConstructor(typeof(ArenaServerTests).TypeHandle); }

    /// <summary>
    /// Every fighter here is connected to a peer, so neither is treated as a bot.
    /// </summary>
    static Fighter NewFighter(long id, Peer peer)
    {
        var f = new Fighter { ID = id, army = new SharedArmy { OwnerID = id, Units = new Dictionary<int, SharedServerUnit>(), Wallet = new SharedWallet() } };
        typeof(Fighter).GetProperty("Tower").SetValue(f, CMS.Instance().GetTower(1));
        f.SetConnection(peer);
        return f;
    }

    static LocalArenaGame NewGame(Fighter f1, Fighter f2)
    {
        // Set each time because another test may leave the static false; no chip preset, so the
        // board is not fixed.
        LocalArenaGame.isNormalGame = true;
        return new LocalArenaGame(f1, f2, LocalArenaGame.makeArenaPool(0), ArenaGameType.multiplayer);
    }

    [Fact]
    public void WormTunnelDigsOneTunnelForItsOwnerAndTellsBothPlayers()
    {
        Peer p1 = new Peer(), p2 = new Peer();
        Fighter me = NewFighter(7, p1), other = NewFighter(8, p2);
        var game = NewGame(me, other);
        // A reach of 4 cells: a tunnel started at 3 ends at 3 + 4 = 7.
        var worm = new ixdatra.model.abilities.pets.WormTunnel(1, 100, new Dictionary<string, string> { { "Distance", "4" } });

        worm.OnUse(game, new SharedArenaUnit { OwnerID = 7 }, new RequestUnitAbility { SubID = 3 });
        // A second use by the same owner keeps the first tunnel, so Start stays 3 and not 5.
        worm.OnUse(game, new SharedArenaUnit { OwnerID = 7 }, new RequestUnitAbility { SubID = 5 });

        Assert.Equal((7L, 3, 7), (me.Tunnel.OwnerID, me.Tunnel.Start, me.Tunnel.End));
        Assert.Null(other.Tunnel);
        // The opponent is sent the very tunnel object the owner holds, exactly once.
        Assert.Same(me.Tunnel, p2.Packets.OfType<SummonedTunnelData>().Single().Tunnel);
        Assert.Single(p1.Packets.OfType<SummonedTunnelData>());
    }

    [Fact]
    public void HeroAbilitiesStealChipsAndStrengthenTargetsOnce()
    {
        Peer p1 = new Peer(), p2 = new Peer();
        Fighter me = NewFighter(7, p1), other = NewFighter(8, p2);
        var game = NewGame(me, other);
        var hero = new SharedArenaUnit { ID = 1, OwnerID = 7 };

        other.army.Wallet.Add(ChipKind.Red, 5);
        // Although Value is 99, a single Red chip moves: 5 - 1 = 4 stay with the opponent and 1
        // goes to the user.
        new HeroStealChips(2, 100, new Dictionary<string, string> { { "Chips", "Red" } })
            .OnUseHero(game, hero, new RequestHeroAbility(), new HeroAbilityUpgradeTemplate { Value = 99 });
        Assert.Equal(1, me.army.Wallet.GetCount(ChipKind.Red));
        Assert.Equal(4, other.army.Wallet.GetCount(ChipKind.Red));
        Assert.Equal(1, p2.Packets.OfType<StolenChipEffectData>().Single().Count);

        // The target's unit belongs to the user, so the attack symbol strengthens an ally.
        var target = new SharedUnitTarget { ID = 2, Unit = new SharedArenaUnit { ID = 2, OwnerID = 7 } };
        var attack = new HeroSymbolOfAttack(3, 100, new Dictionary<string, string>());
        game.abilityEvents.Clear();
        // Applied twice with the same value, to show that the effect does not stack.
        for (int i = 0; i < 2; i++)
            attack.OnUseHero(game, hero, new List<SharedUnitTarget> { target }, new RequestHeroAbility(), new HeroAbilityUpgradeTemplate { Value = 1.5 });
        // The effect is stored under the ability's own id 3, and its damage multiplier is 0.5
        // after both uses.
        Assert.Equal(0.5, target.Unit.GetEffect(3).DamageMul, 6);
        Assert.Equal(2, game.abilityEvents.Count);
        Assert.Single(game.abilityEvents[0].Targets);
        // Both uses are logged as events, but only the first carries its target.
        Assert.Null(game.abilityEvents[1].Targets);
    }

    [Fact]
    public void BossGivesTheLocalGameAHeroWithItsAbilitiesAtLevelOne()
    {
        SkillsInfo[] kept = Info.skills;
        // Each of the boss's two skill ids gets one CD skill; the real table is kept and put back.
        Info.skills = new[] { 11, 12 }.Select(id => new SkillsInfo { Id = id, Skills = new[] { new SkillsInfo.Skill { Type = "CD", Value = 1 } } }).ToArray();
        var boss = new BossProfile(new BossInfo { Id = 5, Attack = 2, AttackSpeed = 1, HP = 50, Range = 1, SkillId1 = 11, SkillId2 = 12 });

        SharedHero hero = BossDataAccess.createHeroDataForBoss(boss);
        // Restored before any assert, so a failed check cannot leave these skills in place for
        // other tests.
        Info.skills = kept;

        // The hero takes the boss's Id as its ID, starts at level 1, and gets a power of 200 from
        // these stats.
        Assert.Equal((5, 1, 200L), (hero.ID, hero.UpgradeLevel, hero.Power));
        Assert.Equal(new[] { (11, 1), (12, 1) }, hero.AbilityUps.Select(a => (a.ID, a.UpgradeLevel)));
        // A null boss gives a null hero and not an exception.
        Assert.Null(BossDataAccess.createHeroDataForBoss(null));
    }

    [Fact]
    public void FiberTimersDueInOneFrameAllRunAndAOneShotFiresOnce()
    {
        int regular = 0, once = 0;
        var fiber = new PoolFiber();
        // The one-shot is due at 100 ms; the interval task is first due at 100 ms and then every
        // 500 ms.
        fiber.Schedule(() => once++, 100);
        fiber.ScheduleOnInterval(() => regular++, 100, 500);
        Engine.RunFrame();
        // Nothing fires before Start, even with a frame run.
        Assert.Equal(0, once);
        fiber.Start();

        float start = Time.time;
        while (once == 0 && Time.time - start < 1) Engine.RunFrame();
        // Both timers were due at 100 ms, so they ran together in the same frame.
        Assert.Equal(1, once);
        Assert.Equal(1, regular);
        while (Time.time - start < 0.65f) Engine.RunFrame();
        // The interval's second run fell at 600 ms, before the 0.65 s mark; the one-shot did not
        // repeat.
        Assert.Equal((1, 2), (once, regular));
        // Disposing the fiber stops the interval; its third run would have fallen at 1100 ms.
        fiber.Dispose();
        while (Time.time - start < 1.2f) Engine.RunFrame();
        Assert.Equal(2, regular);
    }

    [Fact]
    public void GateIsChosenByMapThenByGameTypeAndLoadedByOneOfItsPrefabIds()
    {
        // the shipped Game/Gates/Gates data file: {"Map5": [31, 32], "Pve": [40]}
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "001_Assets"))) root = Path.GetDirectoryName(root);
        // Found by walking up from the test binaries until a folder holds 001_Assets; its
        // resources become loadable.
        Engine.AddResourcesRoot(Path.Combine(root, "001_Assets"));

        // Map 5 has its own entry, so its gate wins over the Pve game type's.
        Assert.Equal(3, GateManager.instance.getGateId(BattlefieldType.Pve, 5));
        // Map 99 has no entry, so the Pve game type's gate is used.
        Assert.Equal(4, GateManager.instance.getGateId(BattlefieldType.Pve, 99));
        // A Raid map with no entry of either kind gives -1.
        Assert.Equal(-1, GateManager.instance.getGateId(BattlefieldType.Raid, 99));
        Assert.Contains(GateManager.instance.LoadGate(3).name, new[] { "31", "32" });
        Assert.Equal("40", GateManager.instance.LoadGate(4).name);
    }

    [Fact]
    public void SeaEnemiesTurnSpecialPastTheirDistanceAndComeFasterDownToAFloor()
    {
        var units = new[]
        {
            new SeaUnitInfo { id = 1, distance = 50, frequency = 3, frequencySpecial = 2, frequencyInc = 0.5f, chance = 1, chanceSpecial = 0 },
            new SeaUnitInfo { id = 2, distance = 100, frequency = 4, chance = 0, chanceSpecial = 1 },
        };
        // Both helpers read the same two unit records.
        var frequency = new FrequencyCalculator(units);
        var chance = new WeightedValueGenerator(units);

        frequency.notifyUnitCreated(1);
        Assert.Equal(3f, frequency.getFrequencyForUnit(1));
        // At 60, unit 1 is past its distance of 50, so its special frequency of 2 replaces 3; unit
        // 2 needs 100 and keeps 4.
        frequency.setDistance(60);
        Assert.Equal(2f, frequency.getFrequencyForUnit(1));
        Assert.Equal(4f, frequency.getFrequencyForUnit(2));
        // Two more creations lower it by 0.5 each: 2 - 2 * 0.5 = 1.
        for (int i = 0; i < 2; i++) frequency.notifyUnitCreated(1);
        Assert.Equal(1f, frequency.getFrequencyForUnit(1));
        // Four more would take it below 0.5, but it is held at 0.5.
        for (int i = 0; i < 4; i++) frequency.notifyUnitCreated(1);
        Assert.Equal(0.5f, frequency.getFrequencyForUnit(1));

        // Before any distance is reached, only unit 1 has a plain chance above zero.
        Assert.Equal(1, chance.getRandomId());
        chance.setDistance(150);
        // At 150 both units are past their distances and their special chances apply: 0 for unit
        // 1, 1 for unit 2.
        Assert.Equal(2, chance.getRandomId());
    }

    [Fact]
    public void ChipsMapKeepsChipsByTheirTwoDigitIndex()
    {
        var map = new ChipsMap(8, 8);
        var chip = new GameObject("chip").AddComponent<Chip>();
        chip.index = 23;

        map.setChip(chip);
        // Index 23 maps to column 1, row 2: each digit minus one.
        Assert.Same(chip, map[1, 2]);
        Assert.Same(chip, map.getChip(23));
        // The reverse also holds: position (1, 2) gives 23.
        Assert.Equal(new List<int> { 23 }, map.chipPositionsToIndexes(new List<Vector2> { new Vector2(1, 2) }));
        map.clearChip(23);
        Assert.Null(map[1, 2]);
    }

    [Fact]
    public void AppConfigReadsTheActualVersionOrFallsBackToTheAppsOwn()
    {
        Assert.Equal("1.2.3", new AppConfig("{\"actualAppVersion\":\"1.2.3\"}").actualAppVersion);
        // Text that is not JSON falls back to the application's own version.
        Assert.Equal(Application.version, new AppConfig("not json").actualAppVersion);
    }

    [Fact]
    public void WindowIsMadeFromItsPrefabUnderTheParentAndTellsItsPopOnce()
    {
        var parent = new GameObject("layer", typeof(RectTransform)).transform;
        var window = new Window();
        var pops = new List<string>();

        // The window's object is built from the prefab of that name, put under the parent, and
        // given a WindowInfo that points back to it.
        Assert.True(window.Create("AssetsTestWindow", parent));
        GameObject first = window.Object;
        Assert.Equal("AssetsTestWindow", first.name);
        Assert.Same(parent, first.transform.parent);
        Assert.Same(window, first.GetComponent<WindowInfo>().Window);

        window.AddOnPopedNotify(pops.Add);
        // Popping twice notifies only once.
        window.OnPoped(Window.PopTypeClose);
        window.OnPoped(Window.PopTypeClose);
        Assert.Equal(new[] { Window.PopTypeClose }, pops);

        Assert.True(window.Create("AssetsTestWindow", parent));
        // Creating again replaces the object; the old one is destroyed only at the frame's end,
        // hence the frame before the check.
        Engine.RunFrame();
        Assert.False(first);
        Assert.True(window.Object);
    }

    [Fact]
    public void DeveloperSettingsAreSavedToPrefsAndReadBackOnAwake()
    {
        bool diagonal = ChipsSettings.diagonalMatching;
        int bonus = Game.bonusCount1;
        ChipsSettings.diagonalMatching = false;
        Game.bonusCount1 = 7;
        // The save writes both settings under the DeveloperSettings key.
        DeveloperButton.SaveSettings();
        string json = PlayerPrefs.GetString("DeveloperSettings");
        ChipsSettings.diagonalMatching = true;
        Game.bonusCount1 = 3;

        // Adding the component runs its Awake, which reads the saved values back over the changed
        // ones.
        new GameObject("developer").AddComponent<DeveloperButton>();
        bool readDiagonal = ChipsSettings.diagonalMatching;
        int readBonus = Game.bonusCount1;
        // The statics and the prefs key are restored before the asserts, so a failure leaves
        // nothing behind.
        ChipsSettings.diagonalMatching = diagonal;
        Game.bonusCount1 = bonus;
        PlayerPrefs.DeleteKey("DeveloperSettings");

        // The saved JSON holds the two entries the test looks for.
        Assert.Contains("\"dm\":0", json);
        Assert.Contains("\"b1\":7", json);
        Assert.False(readDiagonal);
        Assert.Equal(7, readBonus);
    }

    [Fact]
    public void WarningClosedDuringItsFadeInClosesOnceTheFadeIsDone()
    {
        var warning = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GUI/Windows/AssetsTestWarning/WarningWindow"))).GetComponent<WarningWindow>();
        int closes = 0;
        warning.OnClose += () => closes++;
        // A frame is run so the fade-in is under way before the close request.
        Engine.RunFrame();

        // A close asked for during the fade-in is held back until the fade finishes.
        warning.CloseWindow();
        Assert.Equal(0, closes);
        for (float t = 0; t < 1.2f; t += Engine.FrameStep) Engine.RunFrame();
        Assert.Equal(1, closes);
        // Another second passes without a second close, and the fade ends fully transparent.
        for (float t = 0; t < 1f; t += Engine.FrameStep) Engine.RunFrame();
        Assert.Equal(1, closes);
        Assert.Equal(0f, warning.fade.color.a, 2);
    }

    [Fact]
    public void ListIsFilledByReusingNamedThenFreeChildrenThenCopiesAndHidesTheRest()
    {
        var container = new GameObject("list").transform;
        foreach (string name in new[] { "free", "item_1" })
            new GameObject(name).transform.SetParent(container, false);
        Transform free = container.GetChild(0), named = container.GetChild(1);
        var filled = new List<(int, Transform)>();

        // Item 0 takes the unnamed free child, item 1 the child already named item_1, and item 2 a
        // new copy.
        new FillListSupport(container, 3, (i, item) => filled.Add((i, item))).fill();
        Assert.Equal(3, container.childCount);
        Assert.Equal(new[] { 0, 1, 2 }, filled.Select(f => f.Item1));
        Assert.Same(free, filled[0].Item2);
        Assert.Same(named, filled[1].Item2);
        // The copy is named by its index.
        Assert.Equal("item_2", filled[2].Item2.name);

        filled.Clear();
        // Filling fewer items keeps the extra children and only hides them.
        new FillListSupport(container, 1, (i, item) => filled.Add((i, item))).fill();
        Assert.Equal(3, container.childCount);
        Assert.Single(filled);
        // Only the first child is left active.
        Assert.Equal(new[] { true, false, false }, Enumerable.Range(0, 3).Select(i => container.GetChild(i).gameObject.activeSelf));
    }

    [Fact]
    public void RarityLightsOneStarLessThanItsValueAndHidesAtZero()
    {
        var indicator = new GameObject("rarity").AddComponent<RarityIndicator>();
        indicator.stars = Enumerable.Range(0, 4).Select(i => new GameObject("star" + i)).ToArray();

        // A rarity of 3 lights two of the four stars.
        indicator.rarity = 3;
        Assert.Equal(new[] { true, true, false, false }, indicator.stars.Select(s => s.activeSelf));
        Assert.True(indicator.gameObject.activeSelf);
        // Zero hides the whole indicator and not just the stars.
        indicator.rarity = 0;
        Assert.False(indicator.gameObject.activeSelf);
    }

    [Fact]
    public void HealthBarFillsByTheShareOfTheHealthItWasSetWith()
    {
        var bar = new GameObject("bar").AddComponent<HealthBar>();
        bar.image = new GameObject("fill").AddComponent<UnityEngine.UI.Image>();

        // SetValue fixes the full health: 100 fills the bar completely.
        bar.SetValue(100);
        Assert.Equal(1f, bar.image.fillAmount);
        // Later updates fill by share: 25 / 100 = 0.25.
        bar.UpdateValue(25);
        Assert.Equal(0.25f, bar.image.fillAmount);
    }

    [Fact]
    public void RescaleTracerFollowsTheCanvasSizeAlongItsTracedSideOnly()
    {
        var canvas = new GameObject("canvas", typeof(RectTransform));
        canvas.AddComponent<UnityEngine.UI.CanvasScaler>().referenceResolution = new Vector2(1024, 768);
        var rect = (RectTransform)canvas.transform;
        rect.sizeDelta = new Vector2(2048, 768);
        var tracer = canvas.AddComponent<RescaleTracer>();
        int sizeChanges = 0, factorChanges = 0;
        tracer.OnScaleChange += () => sizeChanges++;
        tracer.OnScaleFactorChange += () => factorChanges++;
        // Against the 1024 by 768 reference, 2048 by 768 gives 2048 / 1024 = 2 by width and 768 /
        // 768 = 1 by height; this first reading counts as no change.
        Engine.RunFrame();
        Assert.Equal((2f, 1f), (tracer.scaleFactorByWidth, tracer.scaleFactorByHeight));

        // Only the height changed, which is not the traced side: the size event fires, and the
        // factor event and the height factor stay as they were.
        rect.sizeDelta = new Vector2(2048, 1536);
        Engine.RunFrame();
        Assert.Equal((1, 0, 1f), (sizeChanges, factorChanges, tracer.scaleFactorByHeight));
        // The width change moves the traced factor to 1024 / 1024 = 1 and raises both events.
        rect.sizeDelta = new Vector2(1024, 1536);
        Engine.RunFrame();
        Assert.Equal((2, 1, 1f), (sizeChanges, factorChanges, tracer.scaleFactorByWidth));
        // Destroyed so later tests do not find this canvas in the scene.
        UnityEngine.Object.Destroy(canvas);
    }
}

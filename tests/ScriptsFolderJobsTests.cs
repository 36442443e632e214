/*
 * Drives the game's offline services through xUnit. A static constructor runs once before the
 * first test. It writes a static data file built from an all-empty template with a few tables
 * filled, loads it through Info, and initialises TimeManager, AuthData, Profile and
 * SimpleInventory. All tests then share that global state (Profile.instance, PlayerPrefs,
 * TimeManager.instance), so each test sets the resources it reads. StartLocalSession builds a
 * session prefab through the Engine builder hooks, starts a local session against the bot,
 * attaches a DispatchProxy view that records every call, and pumps frames until the game has
 * started.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using taltalia.enums;
using taltalia.network.data;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs of 001_Assets/src/Scripts: the offline server (LocalServer) through a session, packet routing, and the
// client services the screens rest on. Static data: a StaticInfoTemplate with every table empty but those the jobs read.
public class ScriptsFolderJobsTests
{
    // A view that records the calls the session makes on it (Game implements IFieldView in the game).
    public class View : DispatchProxy
    {
        /// <summary>
        /// Every interface call made through the proxy is appended here in call order, as the
        /// method name and its argument array; nothing is deduplicated.
        /// </summary>
        public readonly List<(string name, object[] args)> Calls = new List<(string, object[])>();
        /// <summary>
        /// Records the call and returns null, so the proxied view or acceptor does nothing besides
        /// recording.
        /// </summary>
        protected override object Invoke(MethodInfo m, object[] args) { Calls.Add((m.Name, args)); return null; }
        /// <summary>
        /// Looks at the most recent call with that name and takes its first argument of type T;
        /// Last and First throw InvalidOperationException when no such call or argument exists,
        /// which fails the test.
        /// </summary>
        public T Arg<T>(string name) => (T)Calls.Last(c => c.name == name).args.OfType<T>().First();
    }

    /// <summary>
    /// Reflection sets every public array field to an empty array of its element type, so loaders
    /// see empty tables rather than null; se gets a fresh settings object for the same reason.
    /// </summary>
    static StaticInfoTemplate Template()
    {
        var t = new StaticInfoTemplate { se = new StaticInfoTemplate.SettingsTemplate() };
        foreach (FieldInfo f in typeof(StaticInfoTemplate).GetFields().Where(f => f.FieldType.IsArray))
            f.SetValue(t, Array.CreateInstance(f.FieldType.GetElementType(), 0));
        return t;
    }

    /// <summary>
    /// Runs once per test process before any test here; the RunClassConstructor call forces
    /// ArenaServerTests' static setup to run first even if that class has not been touched yet.
    /// </summary>
    static ScriptsFolderJobsTests()
    {
        // the data folder, the server CMS and the fiber scheduler as the arena tests set them up
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(ArenaServerTests).TypeHandle);
        // The loop climbs parent folders of the test binary until one holds 001_Assets; if none
        // does, GetDirectoryName finally returns null and Path.Combine throws
        // ArgumentNullException.
        string root = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(root, "001_Assets"))) root = Path.GetDirectoryName(root);
        Engine.AddResourcesRoot(Path.Combine(root, "001_Assets"));
        var t = Template();
        // Level 9001 is the level id StartLocalSession passes in its SessionData.
        t.lv = new[] { new StaticInfoTemplate.LevelTemplate { id = 9001, mid = 1, glv = 1 } };
        t.ex = new[] { new StaticInfoTemplate.ExperienceTemplate { lv = 1 } };
        t.tw = new[] { new StaticInfoTemplate.TowerTemplate { lv = 1 } };
        t.sb = new[] { 5700, 5701, 5702 }.Select(id => new StaticInfoTemplate.SeaBoostTemplate { id = id, pr = 3 }).ToArray();
        // Dock 7 has levels 1, 2 and 3 priced 10, 20 and 30; the ship-ability test expects level 1
        // to cost 20 (the next dock level) and level 3, the last, to cost its own 30.
        t.dc = new[] { 1, 2, 3 }.Select(lv => new StaticInfoTemplate.DockTemplate { id = 7, lv = lv, pr = lv * 10 }).ToArray();
        // Invite rows map 0 sent invites to reward id 0 and 1 sent invite to reward id 900, which
        // grants 50 Teeth; the social test expects Teeth to go from 10 to 60.
        t.ir = new[] { 0, 1 }.Select(sl => new StaticInfoTemplate.InviteRewardTemplate { sl = sl, cn = 900 * sl }).ToArray();
        t.rw = new[] { new StaticInfoTemplate.RewardTemplate { id = 900, rs = new[] { new StaticInfoTemplate.RewardResourceTemplate { id = (int)ResourceKind.Teeth, qn = 50 } } } };
        // mal and mrl are the unit limits read back as 5 for Arena and 3 for Raid; d1p and d2p
        // become the dock slot prices Gold 100 and Teeth 7.
        t.se.mal = 5;
        t.se.mrl = 3;
        t.se.d1p = 100;
        t.se.d2p = 7;
        // The template is written as JSON to the cached assets path, and the loader below reads it
        // back under the same file name; IsInited is cleared first so init loads this file.
        File.WriteAllText(Utils.GetCachedAssetsPath("scriptsTestStatic.json"), Json.ToJson(t, false));
        Info.IsInited = false;
        Info.init(new CachableResourceLoader("scriptsTestStatic.json", "config/scriptsTestStatic", null));
        // the host's asset table: the network settings prefab (no time server: the local clock is used)
        Engine.AddComponents("Config/netConfig", typeof(NetConfig));
        // One default connection description is enough for the session prefabs to be built.
        Engine.AddBuilder("Config/netConfig", g => g.GetComponent<NetConfig>().connections = new[] { new ConnectionDesc() });
        // TimeManager is initialised before AuthData, Profile and SimpleInventory, keeping the
        // order the tests rely on.
        TimeManager.init(new GameObject("time").AddComponent<TimeManager>());
        AuthData.init();
        Profile.init();
        SimpleInventory.init();
    }

    // a session prefab as the host's asset table makes it: GameSession and LocalServer wired to each other
    static (SessionManager, GameSession, View) StartLocalSession(GameMode mode)
    {
        // The session prefab carries a GameSession and a LocalServer; the builder then links them
        // through their private fields by reflection, each pointing at the other.
        Engine.AddComponents("TestLocalSession", typeof(GameSession), typeof(LocalServer));
        Engine.AddBuilder("TestLocalSession", g => {
            typeof(Server).GetField("gameSession", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g.GetComponent<LocalServer>(), g.GetComponent<GameSession>());
            typeof(GameSession).GetField("server", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g.GetComponent<GameSession>(), g.GetComponent<LocalServer>());
        });
        var manager = new GameObject("sessions").AddComponent<SessionManager>();
        // The manager's private localModel is set to the built prefab, so startSession
        // instantiates it for a local session.
        typeof(SessionManager).GetField("localModel", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, Resources.Load("TestLocalSession"));

        Profile.instance.GameType = BattlefieldType.Pve;
        ChipKind[] colors = { ChipKind.Blue, ChipKind.Green, ChipKind.Purple, ChipKind.Red };
        // The 36 preset cells alternate colours in rows of six: for example n=0 is Blue, n=1
        // Green, n=6 Purple and n=7 Red. Cells 8 to 10, which would be Purple, Red, Purple, are
        // forced to Blue instead.
        ChipKind[] preset = Enumerable.Range(0, 36).Select(n => n >= 8 && n <= 10 ? ChipKind.Blue : colors[(n / 6 % 2) * 2 + n % 2]).ToArray();
        manager.startSession(new SessionData(SessionType.local, mode, BattlefieldType.Pve, 9001, 1, preset));
        // The same proxy object is both the IFieldView the session calls and the View that records
        // those calls.
        var view = DispatchProxy.Create<IFieldView, View>();
        manager.currentSession.setView(view);
        // The steps run in a fixed order: two frames, then readyForArenaGame, then one more frame.
        // The tests read processStartGame from the recorder straight after this, so the start data
        // must have reached the view by then.
        Engine.RunFrame();
        Engine.RunFrame();
        manager.currentSession.readyForArenaGame();
        Engine.RunFrame();
        // The proxy's static type is IFieldView, so it is cast through object to reach the
        // recorder.
        return (manager, manager.currentSession, (View)(object)view);
    }

    [Fact]
    public void LocalServerPlaysAnArenaGameAgainstTheBotFromJoinToTheEnd()
    {
        var (manager, session, rec) = StartLocalSession(GameMode.SimpleGame);
        // The players come back in order: the local numeric uid first, then the bot's id.
        Assert.Equal(new[] { AuthData.numericUid, 1234567890L }, session.getPlayers().Select(a => a.OwnerID));
        // The start data's TurnID equals myId, which is what makes isMyMove true below.
        Assert.Equal(session.myId, rec.Arg<GameStartDataWrapper>("processStartGame").gameStartData.TurnID);
        Assert.True(session.isMyMove);

        session.doTurn(session.myId, new List<int> { 23, 24, 25 });
        Engine.RunFrame();
        var turn = rec.Arg<GameTurnData>("processTurnEvents");
        // The turn events returned to the view hold one used-cell event per sent index, in the
        // order they were sent.
        Assert.Equal(new[] { 23, 24, 25 }, turn.Events.OfType<taltalia.field.events.EvtUsedCell>().Select(e => e.Index));

        session.surrender();
        Engine.RunFrame();
        var end = rec.Arg<GameEndData>("processEndGame");
        // After a surrender the bot is the winner, and getGameEndData returns the very object that
        // was passed to the view.
        Assert.Equal(1234567890L, end.WinnerID);
        Assert.Same(end, session.getGameEndData());
        manager.stopCurrentSession();
    }

    [Fact]
    public void InTheShipGameTheTurnComesBackToTheLocalPlayer()
    {
        var (manager, session, rec) = StartLocalSession(GameMode.ShipGame);
        session.doTurn(session.myId, new List<int> { 23, 24, 25 });
        // The bot's reply takes frames, so frames are pumped until finishCurrentTurn is recorded
        // or 60 frames have passed; the assert below fails if the cap is reached first.
        for (int i = 0; i < 60 && !rec.Calls.Any(c => c.name == "finishCurrentTurn"); i++)
            Engine.RunFrame();

        Assert.Contains(rec.Calls, c => c.name == "finishCurrentTurn");
        Assert.True(session.isMyMove);
        manager.stopCurrentSession();
    }

    [Fact]
    public void PacketHandlerPassesEachPacketToItsAcceptorMethodWithItsIndex()
    {
        var acceptor = DispatchProxy.Create<IPacketAcceptor, View>();
        // The handler has no session; its acceptor is a recording proxy, so each packet's dispatch
        // shows up as a recorded call.
        var handler = new Logic.Generic.PacketHandler(acceptor);
        GameTurnData turn = new GameTurnData();
        ArenaJoinedData joined = new ArenaJoinedData();

        // The second argument of each acceptor call is the packet itself and the first is its
        // position in this handler's stream. The request takes position 1 but produces no call, so
        // the recorded indexes are 0 and 2.
        handler.process(turn);
        handler.process(new RequestTurnData()); // a request: no acceptor method
        handler.process(joined);

        var calls = ((View)(object)acceptor).Calls;
        Assert.Equal(new object[] { 0, turn, 2, joined }, calls.SelectMany(c => c.args));
    }

    [Fact]
    public void GameSessionKeepsTheActivePlayerAndSendsErrorsAboutDeadUnitsToTheView()
    {
        // A bare GameSession with no server, fed packets directly: a packet's TurnID equal to myId
        // (1) means it is this player's move.
        var session = new GameObject("session").AddComponent<GameSession>();
        var view = DispatchProxy.Create<IFieldView, View>();
        session.setView(view);
        session.setMyId(1);

        // Turn start with TurnID 1 makes it my move and stores TurnTime as turnDuration (30).
        session.processTurnStart(0, new GameTurnStartData { TurnID = 1, TurnTime = 30 });
        Assert.True(session.isMyMove);
        Assert.Equal(30, session.turnDuration);
        // A timeout that hands the turn to id 2 ends my move; both this and the turn start above
        // each record one finishCurrentTurn on the view.
        session.processTurnTimeout(1, new GameTurnTimeoutData { TurnID = 2, TurnTime = 20 });
        Assert.False(session.isMyMove);

        // Each dead-unit error becomes its own view call: unitHasToBeDead and attackTargetIsDead.
        // NOT_YOUR_TURN produces no view call, so only four calls are recorded.
        session.processError(2, new ErrorCodeData { ErrorID = ErrorCode.ATTACKER_IS_DEAD, Param1 = 5 });
        session.processError(3, new ErrorCodeData { ErrorID = ErrorCode.TARGET_IS_DEAD, Param1 = 5, Param2 = 6 });
        session.processError(4, new ErrorCodeData { ErrorID = ErrorCode.NOT_YOUR_TURN });
        Assert.Equal(new[] { "finishCurrentTurn", "finishCurrentTurn", "unitHasToBeDead", "attackTargetIsDead" },
            ((View)(object)view).Calls.Select(c => c.name));
        // attackTargetIsDead gets the packet index (3) followed by Param1 (5) and Param2 (6).
        Assert.Equal(new object[] { 3, 5, 6 }, ((View)(object)view).Calls[3].args);
    }

    /// <summary>
    /// Runs the handler's enumerator to its end without frames, and its finish callback records
    /// turnFinished with null arguments. Each call is then flattened to a string: any list prints
    /// as its count followed by "events", and a null prints as "null", so sequences compare as
    /// plain strings.
    /// </summary>
    static List<string> Replay(List<taltalia.field.events.EvtBase> events, bool showUsedCells)
    {
        var view = DispatchProxy.Create<IFieldView, View>();
        var calls = ((View)(object)view).Calls;
        var e = new TurnEventHandler(view, events, showUsedCells, () => calls.Add(("turnFinished", null)), null).processTurnEvents();
        while (e.MoveNext()) { }
        return calls.Select(c => c.name + (c.args == null ? "" : "(" + string.Join(",", c.args.Select(a => a is System.Collections.IList l ? l.Count + " events" : a?.ToString() ?? "null")) + ")")).ToList();
    }

    [Fact]
    public void TurnReplayShowsTheLineExplodesItDropsChipsAndSpawnsNewOnesByColumn()
    {
        // With showUsedCells true, the three used cells first rebuild the match line (a clear,
        // then one add per cell), then each explodes, then the fall and the three spawns are
        // played in event order.
        var calls = Replay(new List<taltalia.field.events.EvtBase> {
            new taltalia.field.events.EvtUsedCell { Index = 11, Kind = ChipKind.Blue },
            new taltalia.field.events.EvtUsedCell { Index = 12, Kind = ChipKind.Blue },
            new taltalia.field.events.EvtUsedCell { Index = 13, Kind = ChipKind.Blue },
            new taltalia.field.events.EvtFallTo { Index = 14, To = 11 },
            new taltalia.field.events.EvtNewCell { Index = 12, Kind = ChipKind.Red },
            new taltalia.field.events.EvtNewCell { Index = 13, Kind = ChipKind.Green },
            new taltalia.field.events.EvtNewCell { Index = 21, Kind = ChipKind.Red },
        }, true);

        // spawnChipAtTop's third argument is 2 for both cells 12 and 13 and 1 for cell 21, and the
        // finish callback comes last.
        Assert.Equal(new[] { "clearMatchLine()", "addChipToMatchLine(11)", "addChipToMatchLine(12)", "addChipToMatchLine(13)",
            "explodeCell(11,null)", "explodeCell(12,null)", "explodeCell(13,null)", "fallChip(14,11)",
            "spawnChipAtTop(12,Red,2)", "spawnChipAtTop(13,Green,2)", "spawnChipAtTop(21,Red,1)", "turnFinished" }, calls);
    }

    [Fact]
    public void TurnReplayShowsBonusExplosionsAndAReshuffleWithTheLastSneakyEvent()
    {
        // With showUsedCells false, the used bonus cell builds no match line. It and its explosion
        // become one processBonusCell call with the two exploded indexes as a list.
        var calls = Replay(new List<taltalia.field.events.EvtBase> {
            new taltalia.field.events.EvtUsedCell { Index = 11, Kind = ChipKind.BlueBonus },
            new taltalia.field.events.EvtExploded { Index = 11, Kind = ChipKind.BlueBonus, Indexes = new List<int> { 12, 13 } },
            new taltalia.field.events.EvtNewKind { Index = 15, Kind = ChipKind.Red },
            new taltalia.field.events.EvtReshuffle { Index = 21, To = 22 },
            new taltalia.field.events.EvtReshuffle { Index = 22, To = 21 },
            new taltalia.field.events.EvtSneaky { Indexes = new List<int> { 31 } },
        }, false);

        // EvtNewKind plays as spawnChip with 0 as its last argument. The two reshuffle events are
        // gathered into one reshuffleField call holding a two-item list, and the sneaky event is
        // passed alongside them.
        Assert.Equal(new[] { "processBonusCell(11,BlueBonus,2 events,null)", "spawnChip(15,Red,0)",
            "reshuffleField(2 events,taltalia.field.events.EvtSneaky)", "turnFinished" }, calls);
    }

    [Fact]
    public void ZlibPacksTextAndTextPiecesThatUnpackToTheSameText()
    {
        // The round trip keeps a non-ASCII character, and compressStrings packs its pieces so they
        // unpack as one concatenated string.
        Assert.Equal("héllo", ZLIB.decompressString(ZLIB.compressString("héllo")));
        Assert.Equal("abcd", ZLIB.decompressString(ZLIB.compressStrings(new[] { "ab", "cd" })));
    }

    [Fact]
    public void ZipArchiveUnpacksItsFilesButNoneOutsideTheTargetFolder()
    {
        // The folder name is unique for each run, and the archive sits beside it as the same path
        // plus .zip.
        string dir = Path.Combine(Path.GetTempPath(), "zip-" + Guid.NewGuid().ToString("N")), zip = dir + ".zip";
        using (var zs = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(zip)))
            foreach (string name in new[] { "a/b.txt", "../evil.txt" })
            {
                zs.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry(name));
                // Both entries get the same two bytes, which the assert below reads back as text.
                zs.Write(new byte[] { 111, 107 }, 0, 2);
            }

        // decompressArchive still reports success when one entry points outside the target; that
        // entry must not appear one level above out, in dir itself.
        Assert.True(ZIP.decompressArchive(zip, Path.Combine(dir, "out")));
        Assert.Equal("ok", File.ReadAllText(Path.Combine(dir, "out", "a", "b.txt")));
        Assert.False(File.Exists(Path.Combine(dir, "evil.txt")));
    }

    [Fact]
    public void GuestIdIsTheDeviceHashOrTheStoredNumber()
    {
        // With no stored uid, init makes the uid the MD5 hex digest of the device identifier.
        PlayerPrefs.DeleteKey("authData_uid");
        AuthData.init();
        Assert.Equal(HashUtil.md5HexDigest(SystemInfo.deviceUniqueIdentifier), AuthData.uid);
        // numericUid is the XOR of the two 8-byte halves of the MD5 of the uid's UTF-8 bytes, read
        // with BitConverter.ToInt64, which uses the machine's byte order.
        byte[] md5 = System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(AuthData.uid));
        Assert.Equal(BitConverter.ToInt64(md5, 0) ^ BitConverter.ToInt64(md5, 8), AuthData.numericUid);
        Assert.Equal("123", AuthData.key);

        // A stored numeric uid string is used as the number itself: "12345" gives 12345.
        PlayerPrefs.SetString("authData_uid", "12345");
        AuthData.init();
        Assert.Equal(12345L, AuthData.numericUid);
        // The key is deleted and init re-run so later tests get the device-based uid again.
        PlayerPrefs.DeleteKey("authData_uid");
        AuthData.init();
    }

    /// <summary>
    /// Builds a RewardInfo with one RewardResource for each tuple, keeping the order given.
    /// </summary>
    static RewardInfo Rewards(params (ResourceKind kind, int count, float chance)[] rs) => new RewardInfo {
        resources = rs.Select(r => new RewardInfo.RewardResource { resource = new ResourceCount(r.kind, r.count), chance = r.chance }).ToArray() };

    [Fact]
    public void BattleRewardKeepsThreeChanceWinnersAndSixInAllAndMakesRoomForAnAddedOne()
    {
        // Nine entries: four at chance 100, four at chance 0 and one at 50. Here the chance-0
        // entries are the ones isUnconditional reports.
        RewardInfo info = Rewards((ResourceKind.Gold, 1, 100), (ResourceKind.Metal, 1, 100), (ResourceKind.Teeth, 1, 100),
            (ResourceKind.Medals, 1, 100), (ResourceKind.Runes, 1, 0), (ResourceKind.Gems, 1, 0), (ResourceKind.Tomes, 1, 0),
            (ResourceKind.Masks, 1, 0), (ResourceKind.Scrolls, 1, 50));

        Reward reward = RewardCalculator.calculateReward(info, info);
        // The result keeps three chance entries and the first three unconditional ones in order
        // (Runes, Gems, Tomes), dropping Masks, for six in all.
        Assert.Equal(3, reward.win.Count(r => !r.isUnconditional()));
        Assert.Equal(new[] { ResourceKind.Runes, ResourceKind.Gems, ResourceKind.Tomes }, reward.win.Where(r => r.isUnconditional()).Select(r => r.resource.kind));

        // Adding a conditional Doubloons entry keeps the total at six by dropping one
        // unconditional entry (3 down to 2), and appends Doubloons at the end.
        RewardCalculator.addResourceToReward(ref reward, true, 75, ResourceKind.Doubloons, 5);
        Assert.Equal(6, reward.win.Count);
        Assert.Equal(2, reward.win.Count(r => r.isUnconditional()));
        Assert.Equal(ResourceKind.Doubloons, reward.win.Last().resource.kind);
    }

    [Fact]
    public void RewardsOfOneKindAddUpAndLeaveTheRewardTableAsItWas()
    {
        // Two Gold entries of 10 merge into one Gold 20, and the zero-count Teeth entry does not
        // appear in the result.
        RewardInfo info = Rewards((ResourceKind.Gold, 10, 0), (ResourceKind.Gold, 10, 0), (ResourceKind.Teeth, 0, 0));

        // It runs twice and checks that the input's first entry is still 10, so merging does not
        // add into the RewardInfo's own objects.
        for (int i = 0; i < 2; i++)
            Assert.Equal(new[] { new ResourceCount(ResourceKind.Gold, 20) }, RewardCalculator.calculateReward(info).Select(r => r.resource));
        Assert.Equal(10, info.resources[0].resource.count);
    }

    [Fact]
    public void TimerSlotIsSavedAndArchivedOnceItsTimeHasPassed()
    {
        // Waits up to 100 frames with 10 ms sleeps (about one second) for TimeManager to finish
        // initialising.
        for (int i = 0; i < 100 && !TimeManager.initialized; i++) { Engine.RunFrame(); System.Threading.Thread.Sleep(10); }
        Assert.True(TimeManager.initialized);

        // A one-second slot is written straight away to the TimeManager string in PlayerPrefs, and
        // adding the same id again returns the existing slot object.
        TimeSlot slot = TimeManager.instance.AddSlot("b1", 1);
        Assert.Contains("\"id\":\"b1\",\"du\":1", PlayerPrefs.GetString("TimeManager"));
        Assert.Same(slot, TimeManager.instance.AddSlot("b1", 5));

        // After sleeping 1.1 s, past the slot's 1-second duration, one frame completes it. The
        // slot leaves the active list and the saved string, and GetArchiveSlot returns the same
        // object.
        System.Threading.Thread.Sleep(1100);
        Engine.RunFrame();
        Assert.Equal(TimeSlotState.Completed, slot.state);
        Assert.Null(TimeManager.instance.GetSlot("b1"));
        Assert.Same(slot, TimeManager.instance.GetArchiveSlot("b1"));
        Assert.DoesNotContain("b1", PlayerPrefs.GetString("TimeManager"));
    }

    [Fact]
    public void ShopSellsACmsProductForItsPriceOnlyToWhoCanPay()
    {
        ProductManager.Init();
        SimpleProduct chest = ProductManager.instance.GetProduct("buyChest");
        // The CMS product buyChest costs 900 Teeth, so with 1000 Teeth only the first of two buys
        // can be paid.
        Assert.Equal(new ResourceCount(ResourceKind.Teeth, 900), chest.price);
        var sold = new List<SimpleProduct>();
        SimpleShop.OnTransactionSuccess = sold.Add;
        string failure = null;
        int paid = 0;
        Profile.instance.SetResource(ResourceKind.Teeth, 1000);

        // The first buy runs the success callback and OnTransactionSuccess and leaves 100 Teeth.
        // The second gets the failure text and changes nothing.
        SimpleShop.buy(chest, () => paid++, e => failure = e);
        SimpleShop.buy(chest, () => paid++, e => failure = e);

        Assert.Equal(1, paid);
        Assert.Equal(new[] { chest }, sold);
        Assert.Equal("not enough resources", failure);
        Assert.Equal(100, Profile.instance.GetResource(ResourceKind.Teeth));
        // OnTransactionSuccess is static, so it is cleared here to keep later tests from adding to
        // this list.
        SimpleShop.OnTransactionSuccess = null;
    }

    [Fact]
    public void BuyButtonHidesWhileItsProductIsTooDearAndBuysItOnPress()
    {
        ProductManager.Init();
        // Teeth start at 0, below the 900 price, so after one frame the hide behaviour leaves the
        // button inactive.
        Profile.instance.SetResource(ResourceKind.Teeth, 0);
        Engine.AddComponents("TestBuyButton", typeof(BuyButton), typeof(Button));
        Engine.AddBuilder("TestBuyButton", g => { // as the Inspector sets it: one product, hidden when too dear, no resource icon
            typeof(BuyButton).GetField("products", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(g.GetComponent<BuyButton>(), new[] { new ProductDesc { productId = "buyChest", resourceFormat = "{0} ({1})" } });
            typeof(BuyButton).GetField("cantBuyBehavior", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g.GetComponent<BuyButton>(), BuyButtonCantBuyBehavior.hide);
            typeof(ResourceButton).GetField("resourceKind", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(g.GetComponent<BuyButton>(), ResourceKind.Absent);
        });
        var button = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("TestBuyButton")).GetComponent<BuyButton>();
        var bought = new List<SimpleProduct>();
        button.onBuySuccess.AddListener(bought.Add);
        Engine.RunFrame();
        Assert.False(button.gameObject.activeSelf);

        // Raising Teeth to 1000 shows the button at once, with no frame in between.
        Profile.instance.SetResource(ResourceKind.Teeth, 1000);
        Assert.True(button.gameObject.activeSelf);
        // resourceFormat puts the price in {0} and the owned amount in {1}. 1000 is printed with a
        // space as its group separator.
        Assert.Equal("900 (1 000)", button.text);

        // The press buys the product and leaves 100 Teeth, below the price, so the button hides
        // again.
        button.BuyButtonPress();
        Assert.Equal(new[] { ProductManager.instance.GetProduct("buyChest") }, bought);
        Assert.False(button.gameObject.activeSelf);
        UnityEngine.Object.Destroy(button.gameObject);
    }

    [Fact]
    public void StaticDataGivesThePricesAndTheUnitLimitOfTheBattleType()
    {
        Assert.Equal(new ResourceCount(ResourceKind.Gold, 100), Info.dockSlot1Price);
        Assert.Equal(new ResourceCount(ResourceKind.Teeth, 7), Info.dockSlot2Price);
        // The Select is lazy: GameType is set inside it only when ToArray runs, each type just
        // before its own limit is read. GameType is left as Raid afterwards.
        var limits = new[] { BattlefieldType.Arena, BattlefieldType.Raid }.Select(type => { Profile.instance.GameType = type; return Info.GetUnitsModeLimit(); });
        Assert.Equal(new[] { 5, 3 }, limits.ToArray());
        Assert.Equal(RarityKind.Red, InfoTypes.GetRarityByResource(ResourceKind.RedGems));
        Assert.Equal(ItemKind.Helmet, InfoTypes.GetItemKindByResource(ResourceKind.GoldHelmetScrolls));
    }

    [Fact]
    public void BossEnslavedFromItsUpgradePanelSourceOnceTheTimeSlotCompletes()
    {
        // A boss at level 1 is priced in ChainLinks equal to its ChainLinks field (3), and
        // switching the source to another boss reads that boss's price (5).
        var boss = new BossProfile(new BossInfo { Id = 5, EnslaveTime = 60, ChainLinks = 3 });
        var source = new GameObject("boss").AddComponent<BossEnslaveDataSource>();
        source.setTarget(boss);
        var events = new List<string>();
        source.onUpgradeStarted += s => events.Add("started");
        source.onUpgradeFinished += s => events.Add("finished");
        Assert.Equal((1, false, new ResourceCount(ResourceKind.ChainLinks, 3)), (source.currentLevel(), source.currentLevelData().isLast, source.currentLevelData().price));
        source.setTarget(new BossProfile(new BossInfo { Id = 6, EnslaveTime = 60, ChainLinks = 5 })); // another boss at the same level: its own price
        Assert.Equal(new ResourceCount(ResourceKind.ChainLinks, 5), source.currentLevelData().price);
        source.setTarget(boss);
        Assert.True(source.isUpgradePosibe());

        // While the upgrade's time slot runs, no further upgrade is possible and StartUpgrade
        // returns null.
        source.upgrade();
        Assert.False(source.isUpgradePosibe());
        Assert.Null(boss.StartUpgrade());
        // Completing the slot by hand fires finished after started, moves the source to level 2,
        // sets count to 1 and saves en as 1. Even after that, isUpgradePosibe stays false.
        TimeManager.instance.GetSlot(boss.timeSlotId).Complete();

        Assert.Equal(new[] { "started", "finished" }, events);
        Assert.Equal((2, 1, 1), (source.currentLevel(), boss.count, boss.GetJSONTemplate().en));
        Assert.False(source.isUpgradePosibe());
    }

    [Fact]
    public void BuildingIsRebuiltWhenItsTimeSlotCompletes()
    {
        var building = new BuildingProfile(new BuildingInfo { id = 3, duration = 10 });
        // Rebuild starts a time slot and leaves the building unpurchased until that slot
        // completes; completing it marks the building purchased and clears rebuildTimeSlot to
        // null.
        building.Rebuild();
        Assert.False(building.isPurchased);
        building.rebuildTimeSlot.Complete();
        Assert.True(building.isPurchased);
        Assert.Null(building.rebuildTimeSlot);
    }

    [Fact]
    public void ShipAbilityLevelCostsThePriceOfTheNextDockLevelAndTheLastItsOwn()
    {
        var source = new GameObject("ship").AddComponent<ShipUpgradeDataSource>();
        // Target 7 is the dock id filled in the static data, with levels 1 to 3.
        source.setTarget(7);
        int finished = 0;
        source.onUpgradeFinished += s => finished++;

        Assert.Equal(new ResourceCount(ResourceKind.Gold, 20), source.getLevelData(1).price);
        Assert.Equal((true, new ResourceCount(ResourceKind.Gold, 30)), (source.getLevelData(3).isLast, source.getLevelData(3).price));
        int level = source.currentLevel();
        // upgrade raises the level by one and fires onUpgradeFinished once before it returns.
        source.upgrade();
        Assert.Equal((level + 1, 1), (source.currentLevel(), finished));
    }

    [Fact]
    public void SocialPacketsUpdateFriendsSeaDistancesAndRewardNewInvitesOnce()
    {
        var handler = new GameObject("social").AddComponent<SocialEventHandler>();
        SocialProfile social = Profile.instance.socialProfile;
        var friend = new taltalia.model.SharedFriend { ID = 1 };
        social.serverFriends = new List<taltalia.model.SharedFriend> { friend };

        // Friend 1's distance is set to 500, and seaRecords gets one record for each result in
        // order, including id 2, which is not a friend.
        handler.OnPacketRecieved(new FriendSeaDistanceUpdateData { Method = 1, Results = new Dictionary<long, int> { { 1, 500 }, { 2, 300 } } });
        Assert.Equal(500, friend.SeaDistance);
        Assert.Equal(new[] { (1L, 500), (2L, 300) }, social.seaRecords.Select(r => (r.userId, r.distance)));

        // The stored invite list and the in-memory one are cleared so that id 7 counts as new.
        PlayerPrefs.DeleteKey("INVITED_FRIENDS_KEY");
        social.FbFriendsWithInviteIDs = null;
        social.SendFriendInviteCount = 1;
        Profile.instance.SetResource(ResourceKind.Teeth, 10);
        int added = 0;
        handler.OnFriendsInvitesAdded = () => added++;
        // The same invite result arrives twice. Id 7 is stored once and OnFriendsInvitesAdded
        // fires each time, but the 50-Teeth reward is paid once (10 becomes 60).
        for (int i = 0; i < 2; i++)
            handler.OnPacketRecieved(new FriendInviteResultData { SentTo = new List<long> { 7 } });

        Assert.Equal(new[] { 7L }, social.FbFriendsWithInviteIDs);
        Assert.Equal(2, added);
        Assert.Equal(60, Profile.instance.GetResource(ResourceKind.Teeth));
    }

    [Fact]
    public void CachedImageListKeepsTheImagesOfThisDeviceWithTheirPaths()
    {
        // The cached list holds two images, and only the inventoryImage one is kept after load.
        File.WriteAllText(Utils.GetCachedAssetsPath("image.xml"), "<Images><Image Id=\"inventoryImage_12\" name=\"x.png\" version=\"2\"/>" +
            "<Image Id=\"room._1x1_5\" name=\"r.png\" version=\"1\"/></Images>");

        GameAssets.Images images = GameAssets.Images.load();

        GameAssets.Image image = Assert.Single(images.Image);
        // The inventory image gets an items path and a download path under scale with a scale_
        // prefix on the file name.
        Assert.Equal(("images/items/x.png", "images/items/scale/scale_x.png"), (image.relativePath, image.downloadRelativePath));
        // isActual is true only when the stored image at that path has the same version: 2 matches
        // and 1 does not.
        Assert.True(images.isActual(new GameAssets.Image { relativePath = "images/items/x.png", version = "2" }));
        Assert.False(images.isActual(new GameAssets.Image { relativePath = "images/items/x.png", version = "1" }));
        File.Delete(Utils.GetCachedAssetsPath("image.xml"));
    }

    [Theory]
    [InlineData(600f)]
    [InlineData(2400f)]
    public void RaidEnemiesAreCountedToFillThePowerOfTheLevelWithAtMostFiftyEach(float levelPower)
    {
        // The quantities are drawn at random, so each power is checked over 20 runs with fresh
        // units.
        for (int run = 0; run < 20; run++) { // the power is shared out at random
            UnitProfile[] units = new[] { 101, 102 }.Select(id => new UnitProfile(UnitInfo.FromTemplate(new StaticInfoTemplate.UnitTemplate { id = id,
                up = new[] { 1, 2, 3 }.Select(lv => new StaticInfoTemplate.UnitUpgradeTemplate { lv = lv, at = 10 * lv, sp = 1, rn = 1, hp = 1, pw = 1 }).ToArray() }))).ToArray();

            new RaidQuantityCalculator().GetUnitsQuantity(units, 1, levelPower);

            // Each unit gets between 1 and 50, and the summed power lands at most 30 below the
            // level's power without going over.
            Assert.All(units, u => Assert.InRange(u.count, 1, 50));
            Assert.InRange(units.Sum(u => u.count * u.TotalPower), levelPower - 30, levelPower);
        }
    }
}

/*
 * Exercises the game's profile, saver, power, achievements, training, bots, store data, mines,
 * localization, windows and screens by running the game's own classes on small in-memory static
 * data and asserting what they produce. Template builds a StaticInfoTemplate with every list empty
 * except a tiny experience table and one tower level; a test fills the lists it needs, and
 * NewProfile loads that into Info, makes sure a TimeManager exists and builds Profile.instance.
 * Profile.instance, TimeManager.instance, Info's lists and PlayerPrefs are static and shared
 * across tests. So each test points Engine.DataFolder at a new folder to start from empty stored
 * prefs, unless it passes keepPrefs to reload what an earlier profile saved. Screen tests call
 * Services first, which sets up sound, products and sprites once from files under a temporary
 * resources root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Jobs of 001_Assets/src/Assets/Scripts: the profile and its saver, power, achievements,
// training, bots, store data, mines, localization, windows and the screens' rules, through the game's own classes.
public class ScriptsJobsTests
{
    // Static data as Info.init gets it from static.json: every list empty but the ones a test fills.
    internal static StaticInfoTemplate Template()
    {
        // The settings object is set here because tests write into t.se directly, as the mine test
        // does with its rup, ocb, ocs and ocm values.
        var t = new StaticInfoTemplate { se = new StaticInfoTemplate.SettingsTemplate() };
        // Reflection replaces every array field with an empty array of its element type, so the
        // loading code sees zero entries rather than null for any list a test leaves alone.
        foreach (FieldInfo f in typeof(StaticInfoTemplate).GetFields().Where(f => f.FieldType.IsArray))
            f.SetValue(t, Array.CreateInstance(f.FieldType.GetElementType(), 0));
        // Three levels needing 10, 20 and 30 experience; the level and upgrade tests rely on these
        // thresholds.
        t.ex = new[] { new StaticInfoTemplate.ExperienceTemplate { lv = 1, ex = 10 }, new StaticInfoTemplate.ExperienceTemplate { lv = 2, ex = 20 }, new StaticInfoTemplate.ExperienceTemplate { lv = 3, ex = 30 } };
        // One tower level, so the profile has a tower to build even when a test adds no tower
        // data.
        t.tw = new[] { new StaticInfoTemplate.TowerTemplate { id = 1, lv = 1, hp = 100 } };
        return t;
    }

    internal static Profile NewProfile(StaticInfoTemplate t, bool keepPrefs = false)
    {
        // With keepPrefs the data folder stays the same, so the new profile reads the prefs that
        // the previous one in the same test stored.
        if (!keepPrefs)
            Engine.DataFolder = Path.Combine(Path.GetTempPath(), "scripts-jobs-" + Guid.NewGuid().ToString("N"));
        Info.UpdateFromTemplate(t, false);
        // The TimeManager is made only once and reused, because training and mines register their
        // time slots with TimeManager.instance.
        if (TimeManager.instance == null)
            TimeManager.init(new GameObject("time").AddComponent<TimeManager>());
        Profile.init();
        return Profile.instance;
    }

    [Fact]
    public void ExperienceRaisesTheTownLevelAndEpisodesMapToLevelIds()
    {
        Profile p = NewProfile(Template());
        int fired = 0;
        p.OnTownLevelChange += _ => fired++;

        // With thresholds 10, 20 and 30, 25 experience is expected to pass level 1 (25 − 10 = 15
        // left) and stop at level 2, whose 20 isn't reached, raising the town-level event exactly
        // once.
        p.AddResource(ResourceKind.Experience, 25);

        Assert.Equal(2, p.townLevel);
        Assert.Equal(15, p.experience);
        Assert.Equal(1, fired);
        // The episode-to-level-id mapping is checked in both directions: episode 3 maps to 9040,
        // and id 9059 maps back to episode 3.
        Assert.Equal(9040, p.GetEpisodeID(3));
        Assert.Equal(3, p.GetEpisodeById(9059));
    }

    [Fact]
    public void SavedResourcesComeBackAndNoSecondHeroIsMade()
    {
        var t = Template();
        // One hero template, so the profile starts with one hero; the reload further down must not
        // add a second.
        t.hr = new[] { new StaticInfoTemplate.HeroTemplate { id = 1, kn = 1, rr = 1, at = 5, hp = 50, sp = 1, rn = 1 } };
        t.un = new[] { Unit(5001) };
        t.rd = new[] { new StaticInfoTemplate.LevelTemplate { id = 9201 } };
        Profile p = NewProfile(t);
        Assert.Single(p.heroes);

        p.gold = 500;
        // Setting gold is expected to write the resources entry to PlayerPrefs at once, with the
        // resource kind as an int and the count, before any explicit save.
        Assert.Contains("{\"kn\":" + (int)ResourceKind.Gold + ",\"cn\":500}", PlayerPrefs.GetString("Profile.resources"));
        p.GetRaidLevelById(9201).state = AdventureState.Completed; // a raid's level won

        // Rebuilt on the same prefs: gold, the single hero and the raid level's Completed state
        // must all come back from storage.
        p = NewProfile(t, keepPrefs: true);
        Assert.Equal(500, p.gold);
        Assert.Single(p.heroes);
        Assert.Equal(AdventureState.Completed, p.GetRaidLevelById(9201).state);

        // a stored part that fails to load (an item that the data doesn't hold) leaves the parts after it
        PlayerPrefs.SetString("Profile.items", "{\"id\":5,\"it\":[{\"id\":1,\"ii\":999,\"lv\":1,\"us\":0,\"sc\":[]}]}");
        // The items entry names item 999, which the static data doesn't hold, so loading it fails;
        // the units entry after it must still load, as the expected level 2 shows.
        PlayerPrefs.SetString("Profile.units", "{\"un\":[{\"id\":5001,\"av\":1,\"lv\":2,\"cn\":3,\"sl\":0}]}");
        Assert.Equal(2, NewProfile(t, keepPrefs: true).GetUnitById(5001).Level);
    }

    /// <summary>
    /// Builds a unit with two upgrade levels; level 2 doubles the attack, which is why the level-2
    /// tutorial unit is expected at twice the power, 4000 against 2000.
    /// </summary>
    internal static StaticInfoTemplate.UnitTemplate Unit(int id, float armor = 0, float time = 0, float attack = 10) => new StaticInfoTemplate.UnitTemplate
    {
        id = id, rs = 1, tm = time,
        up = new[]
        {
            new StaticInfoTemplate.UnitUpgradeTemplate { lv = 1, at = attack, sp = 1, hp = 100, rn = 1, ar = armor, pw = 2 },
            new StaticInfoTemplate.UnitUpgradeTemplate { lv = 2, at = attack * 2, sp = 1, hp = 100, rn = 1, ar = armor, pw = 2 },
        }
    };

    [Fact]
    public void PowerGrowsWithAttackHpAndArmor()
    {
        // Attack 10 and hp 100 at level 1 are expected to give a total power of 2000.
        Assert.Equal(2000f, new UnitProfile(UnitInfo.FromTemplate(Unit(5001))).TotalPower, 2);
        // The same unit with armor 16 is expected to have the unarmored power divided by 0.676,
        // about 2958.6, so armor raises power.
        Assert.Equal(2000f / 0.676f, new UnitProfile(UnitInfo.FromTemplate(Unit(5001, armor: 16))).TotalPower, 1);

        // a hero's third ability, its active one, counts once more than the passive ones
        var t = Template();
        // Ability 5 has two upgrade levels whose power equals their level, so level 2 adds more
        // power than level 1.
        t.ha = new[] { 1, 2 }.Select(level => new StaticInfoTemplate.HeroAbilityUpgradeTemplate { id = 5, lv = level, pw = level }).ToArray();
        t.hr = new[] { new StaticInfoTemplate.HeroTemplate { id = 1, rr = 1, at = 5, hp = 50, sp = 1, rn = 1, a1 = 5, al1 = 1, a2 = 5, al2 = 1, a3 = 5, al3 = 1 } };
        NewProfile(t);
        // Both heroes hold one level-2 ability; putting it in the third slot must give more total
        // power than putting it in the first, because the third slot counts extra.
        Assert.True(new HeroProfile(Info.GetHeroById(1), false, new[] { 1, 1, 2 }).TotalPower > new HeroProfile(Info.GetHeroById(1), false, new[] { 2, 1, 1 }).TotalPower);
    }

    [Fact]
    public void HiredUnitsCompleteTheirPuzzleAndThePuzzleItsBanner()
    {
        var t = Template();
        t.un = new[] { Unit(5001) };
        t.ac = new[]
        {
            new StaticInfoTemplate.AchieveTemplate { id = 1, bn = 1, pz = 0, sc = 10, qn = 1 },
            new StaticInfoTemplate.AchieveTemplate { id = 2, bn = 1, pz = 1, sc = 10, qn = 3, tp = (int)AchieveType.HireUnits, tr = 5001 },
        };
        Profile p = NewProfile(t);
        // Achieve 1 has pz 0 and is the banner; achieve 2 has pz 1, the same bn, and counts hires
        // of unit 5001 toward a quantity of 3.
        AchieveProfile banner = p.achievesManager.GetAchieveById(1), puzzle = p.achievesManager.GetAchieveById(2);
        int changes = 0;
        puzzle.OnChange += _ => changes++;

        // Hiring 5 units in one step must cap the puzzle's progress at its quantity of 3, fire one
        // change event, complete the banner too and save the achieves entry.
        p.GetUnitById(5001).count += 5;

        Assert.Equal(3, puzzle.progress);
        Assert.True(puzzle.isComplete);
        Assert.Equal(1, changes);
        Assert.True(banner.isComplete);
        Assert.Contains("{\"id\":2,\"cm\":1,\"tk\":0,\"pr\":3}", PlayerPrefs.GetString("Profile.achieves"));
    }

    [Fact]
    public void TrainedUnitWaitsItsTimeIsKeptOverARestartAndJoinsTheArmy()
    {
        var t = Template();
        t.un = new[] { Unit(5001, time: 60), Unit(5002, time: 60) };
        Profile p = NewProfile(t);
        UnitProfile unit = p.GetUnitById(5001);
        TrainProfile.init();

        // Training one unit opens a 60-second slot; the range of 59 to 60 allows for time passing
        // between the call and the check.
        TrainProfile.Instance.AddUnitToTraining(unit, 1);
        TimeSlot slot = TrainProfile.Instance.TrainingPool.Single().timeSlot;
        Assert.InRange(slot.restSeconds, 59, 60);
        Assert.Contains("\"id\":5001", PlayerPrefs.GetString("TrainProfile"));
        TimeManager.instance.AddSlot("chest", 60, true); // a slot that completes on the web's time only

        // A new TimeManager and a new TrainProfile stand in for a restart; the training slot must
        // be rebuilt from the TrainProfile prefs with its time still left.
        TimeManager.init(new GameObject("time").AddComponent<TimeManager>());
        TrainProfile.init();
        slot = TrainProfile.Instance.TrainingPool.Single().timeSlot;
        Assert.InRange(slot.restSeconds, 59, 60);
        // The chest slot, added with the web-sync flag, must keep that flag after the restart.
        Assert.True(TimeManager.instance.GetSlot("chest").needWebSynchronize);
        UnitProfile finished = null;
        TrainProfile.Instance.OnUnitFninshTraining += u => finished = u;
        // Completing the slot by hand must add the unit to its count, empty the pool and name the
        // unit in OnUnitFninshTraining.
        slot.Complete();

        Assert.Equal(1, unit.count);
        Assert.Empty(TrainProfile.Instance.TrainingPool);
        Assert.Equal(5001, finished.Id);

        // finished at once: the count given of the kind given, the others keep training
        TrainProfile.Instance.AddUnitToTraining(unit, 1);
        TrainProfile.Instance.AddUnitToTraining(unit, 2);
        TrainProfile.Instance.AddUnitToTraining(p.GetUnitById(5002), 1);
        // Three entries are training (5001×1, 5001×2, 5002×1); finishing one 5001 at once raises
        // the count from 1 to 2 and leaves one 5001 entry and the 5002 entry in that order.
        TrainProfile.Instance.FinishTrainImmediately(unit, 1);
        Assert.Equal(2, unit.count);
        Assert.Equal(new[] { 5001, 5002 }, TrainProfile.Instance.TrainingPool.Select(u => u.Id));
    }

    [Fact]
    public void DialogIsPushedOnTheTopLayerAnswersAndIsPoppedOnTheNextUpdate()
    {
        var root = new GameObject("uiRoot");
        // WindowManager finds its layers as children of the root named after each WindowLayer
        // value, so one child per value is made here.
        foreach (WindowLayer layer in Enum.GetValues(typeof(WindowLayer)))
            new GameObject(layer.ToString(), typeof(RectTransform)).transform.SetParent(root.transform, false);
        var windows = new WindowManager(root);
        int ok = 0, closed = 0;
        windows.OnWindowClose += _ => closed++;

        // The dialog must land under the Top layer, show the message and run the ok callback once
        // when its ok button is clicked.
        Window w = windows.PushOkCancelDialog("Quit?", () => ok++);
        var dialog = w.Object.GetComponent<OkCancelDialog>();
        Assert.Equal(1, windows.WindowsCount);
        Assert.Equal("Quit?", dialog.messageText.text);
        Assert.Same(root.transform.Find("Top"), w.Object.transform.parent);
        dialog.OnOkButtonClick();
        Assert.Equal(1, ok);

        // Popping only marks the window; the count stays 1 until OnUpdate removes it.
        windows.PopWindow(w);
        Assert.Equal(1, windows.WindowsCount);
        // OnUpdate removes the window and raises OnWindowClose; the extra frame lets Unity's
        // deferred Destroy take effect, after which Unity's overloaded == makes the destroyed
        // dialog compare equal to null.
        windows.OnUpdate();
        Engine.RunFrame();
        Assert.Equal(0, windows.WindowsCount);
        Assert.Equal(1, closed);
        Assert.True(dialog == null);
    }

    [Fact]
    public void TextsComeInTheSystemLanguageUntilOneIsChosen()
    {
        string root = Path.Combine(Path.GetTempPath(), "scripts-jobs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "Resources", "config"));
        // One text with English and Russian forms and one with English only, to test the fallback
        // when a language is missing.
        File.WriteAllText(Path.Combine(root, "Resources", "config", "scriptsLocale.xml"),
            "<Texts><Text Id=\"yes\" en=\"Yes\" ru=\"Да\"/><Text Id=\"ok\" en=\"OK\"/></Texts>");
        Engine.DataFolder = Path.Combine(root, "data");
        Engine.AddResourcesRoot(root);
        FileIO.init();
        // With Russian as the system language and no language chosen, the Russian form is picked;
        // the text without a Russian form falls back to English, and an unknown id comes back as
        // NOT_FOUND_ plus the id.
        Application.systemLanguage = SystemLanguage.Russian;
        int changes = 0;
        Language.LanguageDel count = () => changes++;
        Language.OnLanguageChange += count;
        try
        {
            Strings.init(new CachableResourceLoader("scriptsLocale.xml", "config/scriptsLocale", null));
            Assert.Equal("Да", Strings.instance["yes"]);
            Assert.Equal("OK", Strings.instance["ok"]);
            Assert.Equal("NOT_FOUND_no", Strings.instance["no"]);

            Language.setLanguageCode("en-us");
            // Choosing a language code and updating must raise OnLanguageChange once and switch
            // the texts to English.
            Strings.instance.UpdateLanguage();
            Assert.Equal(1, changes);
            Assert.Equal("Yes", Strings.instance["yes"]);
        }
        finally
        {
            // The system language and the handler are static, so they are put back even when an
            // assert fails, keeping other tests unaffected.
            Application.systemLanguage = SystemLanguage.English;
            Language.OnLanguageChange -= count;
        }
    }

    [Fact]
    public void StoreItemsTakeTheirDiscountShareTheirBountyAndCountTheirStock()
    {
        var t = Template();
        t.st = new[]
        {
            new StaticInfoTemplate.StoreTemplate { id = 1, tep = 200, ds = 25, ri = "1,2", rq = "2", sq = 5 },
            new StaticInfoTemplate.StoreTemplate { id = 2, pr = 4.99f, ri = "1,2", rq = "10" },
        };
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "scripts-jobs-" + Guid.NewGuid().ToString("N"));
        Info.UpdateFromTemplate(t, false);
        StoreInfo teeth = Info.store[0], money = Info.store[1];

        // A teeth price of 200 with ds 25 is expected to come out as 150, that is 25 percent off.
        Assert.Equal((ResourceKind.Teeth, 150), (teeth.price.kind, teeth.price.count));
        // Quantity 2 over the two kinds in ri is expected to give one of each.
        Assert.Equal(new[] { ((ResourceKind)1, 1), ((ResourceKind)2, 1) }, teeth.bounty.Select(b => (b.kind, b.count)));
        // A real-money price of 4.99 is expected to be stored as 499, in hundredths.
        Assert.Equal((ResourceKind.RealMoney, 499), (money.price.kind, money.price.count));
        // Quantity 10 over two kinds must be split so that every kind gets at least one and the
        // counts add up to 10.
        Assert.Equal(10, money.bounty.Sum(b => b.count));
        Assert.All(money.bounty, b => Assert.True(b.count > 0));

        var counter = new StoreInfoDiscountCounter(teeth);
        // The counter starts at the template's stock of 5 and must return whatever is saved into
        // it, zero included.
        Assert.Equal(5, counter.GetCounter());
        counter.SaveCounter(0);
        Assert.Equal(0, counter.GetCounter());
    }

    [Fact]
    public void ArenaBotTakesAnotherUnitOfLikePowerInNumbersThatMatchThePlayersArmy()
    {
        var t = Template();
        // Attack 10, 12 and 25 give powers of about 2000, 2400 and 5000, so 5002 is the other unit
        // whose power is nearest the player's 2000.
        t.un = new[] { Unit(5001), Unit(5002, attack: 12), Unit(5003, attack: 25) };
        t.bp = new[] { new StaticInfoTemplate.BotPowerTemplate { pw = 1, ch = 100 } };
        NewProfile(t);
        var player = new taltalia.network.data.RequestJoinArena
        {
            SelectedUnits = new List<taltalia.model.SharedClientUnit> { new taltalia.model.SharedClientUnit { ID = 5001, UpgradeLevel = 1, Count = 3, Power = 2000 } }
        };
        var bot = new taltalia.network.data.RequestJoinArena();

        new BotArmyGeneratorArenaSimulation().createArmy(bot, player);

        var unit = bot.SelectedUnits.Single();
        // The bot must take unit 5002 at level 1 with the player's count of 3 and power 2400, take
        // no hero, and pick a tower level from 1 to 3.
        Assert.Equal((5002, 1, 3, 2400L), (unit.ID, unit.UpgradeLevel, unit.Count, unit.Power));
        Assert.Null(bot.SelectedHero);
        Assert.InRange(bot.TowerUpgrade, 1, 3);
    }

    [Fact]
    public void TutorialBotTakesThePresetTowerAndUnitsAtTheirLevelPower()
    {
        var t = Template();
        t.un = new[] { Unit(5001) };
        t.te = new[] { new StaticInfoTemplate.TutorialEnemyTemplate { id = 8001, lv = 4, u1id = 5001, u1lv = 2, u1qn = 3 } };
        NewProfile(t);
        var bot = new taltalia.network.data.RequestJoinArena();

        new BotArmyGeneratorForTutorEnemyPreset(Info.tutorialEnemies[0]).createArmy(bot, new taltalia.network.data.RequestJoinArena());

        var unit = bot.SelectedUnits.Single();
        Assert.Equal(4, bot.TowerUpgrade);
        // The preset's tower level 4 and its unit at level 2 with count 3 are copied as given,
        // with the level-2 power of 4000.
        Assert.Equal((5001, 2, 3, 4000L), (unit.ID, unit.UpgradeLevel, unit.Count, unit.Power));
        // Building the bot army must not change the player's own unit, which stays at level 1.
        Assert.Equal(1, Profile.instance.GetUnitById(5001).Level);
    }

    [Fact]
    public void MineMinesWhileItsLevelIsCompletedAndStopsWhenTheLevelIsLost()
    {
        var t = Template();
        // These settings are given non-zero values because the mine and game logic read them.
        t.se.rup = 1; t.se.ocb = 50; t.se.ocs = 10; t.se.ocm = 10;
        t.lv = new[] { new StaticInfoTemplate.LevelTemplate { id = 9000 }, new StaticInfoTemplate.LevelTemplate { id = 9001, lt = (int)LevelType.goldMine } };
        t.zm = new[] { new StaticInfoTemplate.LevelTemplate { id = 9001 } };
        t.gm = new[] { new StaticInfoTemplate.MineTemplate { id = 1, lv = 1, tm = 60, qn = 5, cp = 20 } };
        Profile p = NewProfile(t);
        var logic = new GameObject("logic").AddComponent<GameLogic>();
        Engine.RunFrame();
        MineProfile mine = p.GetMineById(9001);
        Assert.False(mine.isMiningNow);

        // Completing the gold-mine level must start mining with the mine template's 60-second slot
        // and gold as the resource; capturing the level again must stop it.
        p.GetLevel(9001).state = AdventureState.Completed;
        Assert.True(mine.isMiningNow);
        Assert.Equal(60, mine.timeSlot.duration);
        Assert.Equal(ResourceKind.Gold, mine.mineResource);

        p.GetLevel(9001).state = AdventureState.Captured;
        Assert.False(mine.isMiningNow);
        UnityEngine.Object.Destroy(logic.gameObject);
        Engine.RunFrame();
    }

    [Fact]
    public void TutorialFingerStartsHiddenShowsAndGoesAwayWhenHidden()
    {
        var go = new GameObject("FingerHold");
        var animator = go.AddComponent<Animator>();
        var finger = go.AddComponent<TutorialAnimation>();
        finger.destroyOnHide = true;
        int hidden = 0;
        finger.OnHideComplete += () => hidden++;
        // A new finger is expected to hide itself as soon as it is added, before Show is called.
        Assert.False(go.activeSelf);

        finger.Show();
        Assert.True(go.activeSelf);
        Assert.True(animator.enabled);
        Assert.True(animator.GetBool("Show"));

        finger.Hide();
        // Hide only clears the animator's Show flag; the object stays until HideComplete, which
        // stands for the hide animation's end event.
        Assert.False(animator.GetBool("Show"));
        finger.HideComplete();
        Engine.RunFrame();
        Assert.Equal(1, hidden);
        // With destroyOnHide set, HideComplete must raise OnHideComplete once and destroy the
        // object by the next frame.
        Assert.True(go == null);
    }

    // the sound manager every screen plays its effects through (a config of no sounds), the shop's products (none),
    // the sprite loader (the gold icon)
    internal static void Services()
    {
        // The setup runs once: the return happens only when both SoundManager and SpriteLoader
        // already exist, so later tests reuse them.
        if (SoundManager.instance != null && SpriteLoader.instance != null)
            return;
        string root = Path.Combine(Path.GetTempPath(), "scripts-jobs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "Resources", "Sound"));
        Directory.CreateDirectory(Path.Combine(root, "Resources", "config"));
        // A sound config with no sounds and an empty product list let the sound and product
        // managers start without any real assets.
        File.WriteAllText(Path.Combine(root, "Resources", "Sound", "soundConfig.json"), "{\"sounds\":[],\"levelMusic\":{}}");
        File.WriteAllText(Path.Combine(root, "Resources", "config", "staticProducts.json"), "[]");
        Directory.CreateDirectory(Path.Combine(root, "Resources", "GUI", "Windows", "Store", "Icons"));
        // Maps the gold resource kind to the sprite name gold, which SpriteLoader.init reads from
        // this path.
        File.WriteAllText(Path.Combine(root, "Resources", "GUI", "Windows", "Store", "Icons", "resorceKindMapping.json"), "{\"" + (int)ResourceKind.Gold + "\":\"gold\"}");
        Engine.AddResourcesRoot(root);
        new GameObject("sound").AddComponent<SoundManager>();
        ProductManager.Init();
        SpriteLoader.init();
    }

    [Fact]
    public void ReelSpinsAndStopsOnTheDrawnItem()
    {
        Services();
        var reel = new GameObject("reel").AddComponent<ActiveReelController>();
        object started = null, finished = null;
        reel.OnReelStart += x => started = x;
        reel.OnReelFinish += x => finished = x;
        Engine.RunFrame();

        // Item 3 out of 12 must start from 0 and finish on 3; at 360 / 12 = 30 degrees per item
        // that is 3 × 30 = 90 degrees, checked within half a degree.
        reel.StartReel(3, 12);
        Assert.Equal(0, started);
        // At most 18000 frames, so a spin that never finishes ends the loop and fails the assert
        // rather than hanging.
        for (int frame = 0; frame < 30 * 600 && finished == null; frame++)
            Engine.RunFrame();

        Assert.Equal(3, finished);
        Assert.InRange(reel.transform.rotation.eulerAngles.z, 89.5f, 90.5f);
        UnityEngine.Object.Destroy(reel.gameObject);
    }

    [Fact]
    public void UpgradeButtonSellsTheNextLevelAndGreysOutWhenTheTownLimitIsReached()
    {
        Services();
        var t = Template();
        // Three tower levels with prices 10, 20 and 30.
        t.tw = Enumerable.Range(1, 3).Select(l => new StaticInfoTemplate.TowerTemplate { id = l, lv = l, hp = 100, pr = 10 * l }).ToArray();
        Profile p = NewProfile(t);
        // Ten experience lifts the town from level 1 to 2.
        p.AddResource(ResourceKind.Experience, 10);
        p.medals = 100;
        // the window's prefab as the Inspector wires it: a data source beside the controller, a button with one product
        Engine.AddBuilder("ScriptsJobs/UpgradeController", go =>
        {
            go.AddComponent<TowerUpgradeDataSource>();
            var button = go.GetComponentInChildren<BuyButton>();
            button.gameObject.AddComponent<UnityEngine.UI.Button>();
            // The private products field is filled by reflection with one product, as the prefab
            // would carry it.
            typeof(BuyButton).GetField("products", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(button, new[] { new ProductDesc() });
        });
        var window = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ScriptsJobs/UpgradeController"));
        window.GetComponent<TowerUpgradeDataSource>().setTarget(p.tower);
        var buy = window.GetComponentInChildren<BuyButton>();
        // Several frames let the window's components start and register the tower's upgrade
        // product.
        for (int frame = 0; frame < 10; frame++)
            Engine.RunFrame();
        Assert.True(ProductManager.instance.ContainsProduct("Tower1.upgrade"));
        Assert.True(buy.canBuyActiveProduct());

        buy.BuyButtonPress();

        Assert.Equal(2, p.tower.Level);
        // The purchase must raise the tower to level 2 at the level-1 price of 10 medals (100 − 10
        // = 90) and register the next level's product.
        Assert.Equal(90, p.medals);
        Assert.True(ProductManager.instance.ContainsProduct("Tower2.upgrade"));
        // With the tower level now matching the town level 2, the next upgrade must no longer be
        // buyable.
        Assert.False(buy.canBuyActiveProduct());
        UnityEngine.Object.Destroy(window);
    }

    [Fact]
    public void RaidWindowOffersLevelsAndDangerByArmyPower()
    {
        Services();
        var t = Template();
        t.un = new[] { Unit(5001) };
        t.rw = new[] { new StaticInfoTemplate.RewardTemplate { id = 1, rs = new[] { new StaticInfoTemplate.RewardResourceTemplate { id = (int)ResourceKind.Gold, qn = 100 } } } };
        t.rd = new[] { new StaticInfoTemplate.LevelTemplate { id = 9100 }, new StaticInfoTemplate.LevelTemplate { id = 9101, tp = 50, wr = 1, lr = 1 } };
        // Five chance entries, all for level 9100 at chance 1, so the window can only offer 9100.
        t.rs = new[] { new StaticInfoTemplate.RaidChanceTemplate { pw = 0, lv = Enumerable.Repeat(new StaticInfoTemplate.RaidChanceLevelTemplate { id = 9100, ch = 1 }, 5).ToArray() } };
        t.rg = new[] { new StaticInfoTemplate.RaidDangerTemplate { id = 1, dn = 0, lr = 1 }, new StaticInfoTemplate.RaidDangerTemplate { id = 2, dn = 1 } };
        Profile p = NewProfile(t);
        p.GetUnitById(5001).count = 2;
        p.GetUnitById(5001).selected = true;
        // the window's difficulty item as the Inspector wires it: five swords and holes, one gift slot
        Engine.AddComponents("ScriptsJobs/RaidWindowContent", typeof(RaidWindowContent)); // a prefab of its own: the game's raid window stays as the host builds it
        Engine.AddBuilder("ScriptsJobs/RaidWindowContent", go =>
        {
            var item = new GameObject("difficulty").AddComponent<RaidDificulityItem>();
            item.transform.SetParent(go.GetComponent<RaidWindowContent>().content, false);
            item.image = item.gameObject.AddComponent<UnityEngine.UI.Image>();
            item.allSwords = new GameObject("swords");
            item.allSwordHoles = new GameObject("holes");
            item.swords = Enumerable.Range(0, 5).Select(n => new GameObject("sword")).ToArray();
            item.swordHoles = Enumerable.Range(0, 5).Select(n => new GameObject("hole")).ToArray();
            item.GiftContent = new GameObject("gifts").transform;
            new GameObject("gift", typeof(UnityEngine.UI.Image)).transform.SetParent(item.GiftContent, false);
        });
        var raid = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ScriptsJobs/RaidWindowContent"));
        var choice = raid.GetComponentInChildren<RaidDificulityItem>();
        for (int frame = 0; frame < 30; frame++)
            Engine.RunFrame();

        // The offered choice must be map 9100 at difficulty 1 with a gold win reward of 100.
        Assert.Equal((9100, 1), (choice.mapId, choice.difficulty));
        // Danger 1 has lr 1 and no wr, so its win reward stays null and its lose reward is reward
        // 1.
        Assert.Equal((null, Info.GetRewardById(1)), (Info.raidDangers[0].winReward, Info.raidDangers[0].loseReward));
        Assert.Equal((ResourceKind.Gold, 100), (choice.reward.win.Single().resource.kind, choice.reward.win.Single().resource.count));
        // Sword 1 shown and sword 2 hidden fix how many swords this difficulty lights up.
        Assert.True(choice.swords[1].activeSelf);
        Assert.False(choice.swords[2].activeSelf);
        UnityEngine.Object.Destroy(raid);
        Engine.RunFrame();
    }

    [Fact]
    public void DailyGiftsShowOnceADayFromTheFirstVisit()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "scripts-jobs-" + Guid.NewGuid().ToString("N"));
        // The first call has no stored time and must return false; the second on the same day must
        // return false as well.
        Assert.False(SocialDailyGiftsWindow.CanShow());
        Assert.False(SocialDailyGiftsWindow.CanShow());

        // A time 25 hours back, written in the current culture's format, must let the gifts show
        // again.
        PlayerPrefs.SetString("lastTimeGiftAppeared", DateTime.Now.AddHours(-25).ToString());
        Assert.True(SocialDailyGiftsWindow.CanShow());
    }

    [Fact]
    public void ReelSpendsOneDoubloonASpinWhileThereAreAny()
    {
        Services();
        var t = Template();
        t.rr = new[] { new StaticInfoTemplate.RuneReelTemplate { id = (int)ResourceKind.Gold, qn = 5, wg = 12 } };
        Profile p = NewProfile(t);
        p.doubloons = 2;
        Engine.AddComponents("ReelWindowContent/mainAnimatorsController/_fishIndicator", typeof(Animator));
        Engine.AddComponents("ReelWindowContent/refreshButton", typeof(Animator));
        var reel = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GUI/Windows/ReelWindowContent")).GetComponent<ReelWindowContent>();
        Engine.RunFrame();
        GameObject enabled = reel.transform.Find("doublonsBtnEnabled").gameObject, disabled = reel.transform.Find("doublonsBtnDisabled").gameObject;

        reel.StartReel();
        // Each spin takes one doubloon: after one of two, one is left and the enabled button still
        // shows.
        Assert.Equal(1, p.doubloons);
        Assert.True(enabled.activeSelf);
        reel.StartReel();
        // The third spin has no doubloon to take; the count must stay 0, and the enabled button
        // hides in favour of the disabled one.
        reel.StartReel();
        Assert.Equal(0, p.doubloons);
        Assert.False(enabled.activeSelf);
        Assert.True(disabled.activeSelf);
        UnityEngine.Object.Destroy(reel.gameObject);
        Engine.RunFrame();
    }

    [Fact]
    public void ArenasAboveThePlayersRatingAreGreyedOut()
    {
        var t = Template();
        t.rt = new[] { new StaticInfoTemplate.RatingTemplate { id = 1, ri = 0 }, new StaticInfoTemplate.RatingTemplate { id = 2, ri = 100 } };
        // A rating of 50 reaches arena 1, which needs 0, but not arena 2, which needs 100.
        NewProfile(t).rating = 50;
        // the prefabs as the Inspector wires them: the item's index and greying material
        Engine.AddBuilder("ScriptsJobs/arena1/KaruselItem", go => go.GetComponent<KaruselItem>().material = new Material((Shader)null));
        Engine.AddBuilder("ScriptsJobs/arena2/KaruselItem", go =>
        {
            go.GetComponent<KaruselItem>().material = new Material((Shader)null);
            // Index 1 makes this item stand for the second rating entry.
            go.GetComponent<KaruselItem>().index = 1;
        });

        var open = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ScriptsJobs/arena1/KaruselItem")).GetComponent<KaruselItem>();
        var closed = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ScriptsJobs/arena2/KaruselItem")).GetComponent<KaruselItem>();

        Assert.True(open.enabled);
        Assert.Equal(0f, open.material.GetFloat("_EffectAmount"));
        // The arena above the rating must disable its item and set the material's _EffectAmount to
        // 1, while the open one keeps 0.
        Assert.False(closed.enabled);
        Assert.Equal(1f, closed.material.GetFloat("_EffectAmount"));
        UnityEngine.Object.Destroy(open.gameObject);
        UnityEngine.Object.Destroy(closed.gameObject);
    }
}

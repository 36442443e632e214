/*
 * Exercises client-side rules directly through the program's own classes, without the host's
 * screens. The rules covered are CMS templates turned into info records, item and hero upgrade
 * curves, and level saves. It also covers ability rules run by a local arena game, unit command
 * serialization, shipyard slots, social bonuses, receipt parsing and the purchase manager. Several
 * tests write static state such as Info arrays and Engine.DataFolder before building their
 * objects, so each one sets what it reads. The arena tests call LoadCms first and build bots
 * through Bot and Summon. The purchase test needs NetConfigPrefab registered before the manager is
 * created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ixdatra.model;
using ixdatra.service;
using ixdatra.serverModelFakes;
using Purchases;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Jobs of the client's other folders, through the program's own classes.
public class OtherFoldersJobsTests
{
    // CMS templates become Info records; resource counts add only within one kind
    [Fact]
    public void StaticRecordsReadTheirTemplatesAndResourceCountsKeepToOneKind()
    {
        // The only skill entry has type "Duration" with value 3, so that type reads 3 and an
        // unknown type such as "X" reads 0 rather than throwing.
        var skills = SkillsInfo.FromTemplate(new StaticInfoTemplate.SkillsTemplate
        {
            id = 5, ch = 30, sk = new[] { new StaticInfoTemplate.SkillTemplate { tp = "Duration", vl = 3 } }
        });
        Assert.Equal(3f, skills.GetValue(SkillsInfo.Type_Duration));
        Assert.Equal(0f, skills.GetValue("X"));

        // The reward has two entries: a chance of 0 counts as unconditional and a chance of 0.5
        // does not, as the two asserts below show.
        var reward = RewardInfo.FromTemplate(new StaticInfoTemplate.RewardTemplate
        {
            id = 1, rs = new[] { new StaticInfoTemplate.RewardResourceTemplate { id = (int)ResourceKind.Gold, qn = 5, ch = 0 },
                                 new StaticInfoTemplate.RewardResourceTemplate { id = (int)ResourceKind.Teeth, qn = 2, ch = 0.5f } }
        });
        Assert.True(reward.resources[0].isUnconditional());
        Assert.False(reward.resources[1].isUnconditional());

        // Adding counts of the same kind sums them (5 gold plus 3 gold gives 8 gold), while adding
        // Gold to Teeth must throw.
        Assert.Equal(new ResourceCount(ResourceKind.Gold, 8), reward.resources[0].resource + new ResourceCount(ResourceKind.Gold, 3));
        Assert.ThrowsAny<Exception>(() => reward.resources[0].resource + reward.resources[1].resource);
        Assert.True(ResourceChecker.isValidResource((int)ResourceKind.Gold));
        Assert.False(ResourceChecker.isValidResource(100));
    }

    // item upgrade curve, capped at the item's top level; a reroll of second params keeps the held one
    [Fact]
    public void ItemUpgradeCurveStopsAtTheTopLevelAndARerollKeepsTheHeldParam()
    {
        // One second-param entry with every stat at 3 and a holdPrice of 7; this static array is
        // shared by all tests in the process, so it is set before the item is built.
        Info.itemSecondParams = new[] { new ItemSecondParamsInfo { dropChance = 1, attack = 3, attackSpeed = 3, hp = 3, armor = 3, critChance = 3, evade = 3, cooldownTime = 3, holdPrice = 7 } };
        var item = new ItemProfile(new ItemInfo { attack = 10, attackInc = 2, maxLevel = 5, upPrice = 100, upPriceBoost = 1.5f, secondParamsCount = 3 });
        // With secondParamsCount 3, the item must hold three distinct kinds, none of them None.
        Assert.Equal(3, item.secondParams.Select(p => p.kind).Where(k => k != ItemParamKind.None).Distinct().Count());
        var held = item.secondParams[1];
        held.isHold = true;
        // A reroll leaves a param marked isHold in place, the same instance at the same index,
        // while the other slots still end up with three distinct kinds.
        item.ApplySecondParams(item.GetNewSecondParams());
        Assert.Same(held, item.secondParams[1]);
        Assert.Equal(3, item.secondParams.Select(p => p.kind).Distinct().Count());
        Assert.Equal(7f, item.secondParams[0].holdPrice);

        // The asserted 14 and 225 match 10 + 2×(3−1) for attack and 100×1.5² for the price at
        // level 3.
        var up = item.getUpgrade(3);
        Assert.Equal(14f, up.attack);
        Assert.Equal(225f, up.price);
        // Asking for level 9 yields level 5, the item's maxLevel.
        Assert.Equal(5, item.getUpgrade(9).level);
    }

    // a hero's stats follow its level, and its save template round-trips through JSON
    [Fact]
    public void HeroProfileStatsFollowTheLevelAndItsSaveRoundTrips()
    {
        var info = new HeroInfo { id = 77, attack = 10, attackInc = 2 };
        // The hero list and an empty upgrade list are set before the profile is built, since the
        // profile's stats are read against this static data.
        Info.heroes = new[] { info };
        Info.heroUpgrades = new HeroUpgradeInfo[0];
        // Level 3 with attack 10 and attackInc 2 gives 14, the same 10 + 2×(3−1) step as the item
        // curve.
        var hero = new HeroProfile(info) { Level = 3 };
        Assert.Equal(14, hero.StatAttack);

        var saved = Json.ToJson(hero.GetJSONTemplate());
        // The template goes to JSON text and back before restoring, so the id, level and derived
        // attack must all survive serialization.
        var back = HeroProfile.FromJSONTemplate(Json.ToObject<HeroProfile.JSONTemplate>(saved));
        Assert.Equal(77, back.Id);
        Assert.Equal(3, back.Level);
        Assert.Equal(14, back.StatAttack);
    }

    // a raid level's state, fails and cloud flag come back from its save
    [Fact]
    public void RaidLevelStateIsRestoredFromItsSave()
    {
        var level = new RaidLevelProfile(new RaidLevelInfo { id = 7 });
        // The state, fail count and cloud flag come from the template, while the id 7 comes from
        // the info given to the constructor, as the tuple below checks.
        level.UnpdateFromJSONTemplate(new LevelProfile.JSONTemplate { st = (int)AdventureState.Captured, fc = 3, cs = 1 });

        Assert.Equal(AdventureState.Captured, level.state);
        Assert.Equal(3, level.levelFailCount);
        var t = level.GetJSONTemplate();
        Assert.Equal((7, (int)AdventureState.Captured, 3, 1), (t.id, t.st, t.fc, t.cs));
    }

    // the server's ability rules, created by CMS from their class names and run by the local arena game
    static void LoadCms()
    {
        // A fresh temp folder per call gives each test its own cached assets file and keeps
        // earlier runs from leaking in.
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "other-folders-" + Guid.NewGuid().ToString("N"));
        // The JSON gives one tower and three units whose skills are LastHit, Reflection and Rage
        // (501 to 503). Skill 504, GolemRegen, is attached to no unit and is looked up by id in
        // the summon test.
        File.WriteAllText(Utils.GetCachedAssetsPath("cms-abilities.json"),
            "{\"Config\":{\"ArenaRoundDurationSec\":1,\"ArenaRoundFailCountLose\":2,\"arenaWaitingForSlowDev\":2}," +
            "\"Towers\":[{\"Level\":1,\"HP\":100,\"Armor\":0}]," +
            "\"Units\":[{\"ID\":10,\"Upgrade\":[{\"Level\":1,\"HP\":100,\"Attack\":10,\"SkillID\":501}]}," +
            "{\"ID\":11,\"Upgrade\":[{\"Level\":1,\"HP\":100,\"Attack\":10,\"SkillID\":502}]}," +
            "{\"ID\":12,\"Upgrade\":[{\"Level\":1,\"HP\":100,\"Attack\":10,\"SkillID\":503}]}]," +
            "\"Skills\":[{\"ID\":501,\"Type\":\"LastHit\",\"Chance\":100,\"Status\":\"PA\",\"Parameters\":{\"HealthLow\":\"0.3\",\"DamageMul\":\"2\"}}," +
            "{\"ID\":502,\"Type\":\"Reflection\",\"Chance\":100,\"Status\":\"PA\",\"Parameters\":{\"DamageReflectionMul\":\"0.5\"}}," +
            "{\"ID\":503,\"Type\":\"Rage\",\"Chance\":100,\"Status\":\"PA\",\"Parameters\":{\"DelayMin\":\"60\",\"StackMax\":\"2\",\"DamageMul\":\"0.5\"}}," +
            "{\"ID\":504,\"Type\":\"GolemRegen\",\"Chance\":100,\"Status\":\"APP\",\"Parameters\":{\"BaseHP\":\"0.5\",\"HpPerSec\":\"0.1\"}}]}");
        FileIO.init();
        ServerCmsLoader.init(new CachableResourceLoader("cms-abilities.json", "config/cms-abilities", null));
        // A no-op end handler is set before load is called.
        CMS.Instance().SetLoadEndEvent(_ => { });
        CMS.Instance().load();
        // The loaded CMS is stored as its original data right after loading.
        CMSDataHolder.saveOriginalData(CMS.Instance());
        // The fiber scheduler is a single game object, so it is created once per process; a frame
        // is run so the new component starts.
        if (FiberScheduller.instance == null)
        {
            new GameObject("fibers").AddComponent<FiberScheduller>();
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// Builds a bot fighter with an empty army and wallet, on tower level 1 of the loaded CMS.
    /// </summary>
    static Fighter Bot(long id)
    {
        var f = new Fighter { ID = id, army = new SharedArmy { OwnerID = id, Units = new Dictionary<int, SharedServerUnit>(), Wallet = new SharedWallet() } };
        // Tower and IsBOT are set by property name through reflection; if either name changes,
        // GetProperty returns null and SetValue throws.
        typeof(Fighter).GetProperty("Tower").SetValue(f, CMS.Instance().GetTower(1));
        typeof(Fighter).GetProperty("IsBOT").SetValue(f, true);
        return f;
    }

    static SharedArenaUnit Summon(ArenaGame game, Fighter owner, int template)
    {
        // The unit is created from a CMS unit template id and then added to the battle; only added
        // units take part in attacks.
        var unit = game.CreateUnit(owner.ID, template);
        game.AddUnitToBattle(unit);
        return unit;
    }

    [Fact]
    public void UnitAbilitiesChangeTheDamageOfAnAttack()
    {
        // LoadCms must run before Bot, since Bot reads the tower from the loaded CMS.
        LoadCms();
        Fighter f1 = Bot(1), f2 = Bot(2);
        LocalArenaGame.isNormalGame = true;
        var game = new LocalArenaGame(f1, f2, LocalArenaGame.makeArenaPool(0), ArenaGameType.multiplayer);
        Action<SharedArenaUnit, SharedArenaUnit> attack = (a, t) =>
            game.DoUnitAttack(f1, new RequestUnitAttack { UnitID = a.ID, TargetID = t.ID, Type = AttackType.MELEE });

        // LastHit doubles the damage of a unit at or under 30% of its health; Reflection sends half back
        var lastHit = Summon(game, f1, 10);
        var reflector = Summon(game, f2, 11);
        attack(lastHit, reflector);
        // A 10-damage hit leaves the reflector at 95, and Reflection's 0.5 sends 5 back, leaving
        // the attacker at 95 too.
        Assert.Equal((95.0, 95.0), (reflector.HP, lastHit.HP));
        lastHit.HP = 30;
        attack(lastHit, reflector);
        // At HP 30, exactly 30% of 100, LastHit doubles the hit to 20, taking the reflector from
        // 95 to 85. Reflection returns 10, taking the attacker from 30 to 20.
        Assert.Equal((85.0, 20.0), (reflector.HP, lastHit.HP));

        // Rage stacks on one target up to StackMax, and starts again on another
        var rage = Summon(game, f1, 12);
        var target = Summon(game, f2, 12);
        var other = Summon(game, f2, 12);
        attack(rage, target);
        attack(rage, target);
        attack(rage, target);
        attack(rage, target);
        // Each Rage stack adds 0.5×10. The hits deal 10, 15 and 20, and then 20 again because
        // StackMax is 2.
        Assert.Equal(100 - 10 - 15 - 20 - 20.0, target.HP);
        attack(rage, other);
        // Another target starts without stacks, so the hit deals the base 10.
        Assert.Equal(90.0, other.HP);
    }

    // a summon is paid from the wallet; GolemRegen comes in at half health with a regeneration that a hit stops
    [Fact]
    public void SummonedGolemStartsAtHalfHealthRegeneratingUntilHit()
    {
        LoadCms();
        Fighter f1 = Bot(1), f2 = Bot(2);
        LocalArenaGame.isNormalGame = true;
        var game = new LocalArenaGame(f1, f2, LocalArenaGame.makeArenaPool(0), ArenaGameType.multiplayer);
        // The bot's wallet gets 5 blue chips, and the summon below costs 3 of them.
        f1.army.Wallet.Add(ChipKind.Blue, 5);
        var golem = new SharedServerUnit { ID = 13, HP = 100, Count = 1, SummonCosts = new Dictionary<ChipKind, int> { [ChipKind.Blue] = 3 },
                                           Skills = new List<taltalia.cms.server.CMSAbility> { CMS.Instance().GetAbility(504) } };

        game.DoUnitSummon(f1, golem, f1.ID);
        // The wallet goes from 5 to 5−3=2 blue chips, and the template's Count goes from 1 to 0.
        Assert.Equal((2, 0), (f1.army.Wallet.GetCount(ChipKind.Blue), golem.Count));
        var unit = game.GetAllUnits().Single(u => u.TemplateID == 13);
        // A HP of 100 with GolemRegen's BaseHP of 0.5 gives 50 on arrival.
        Assert.Equal(50.0, unit.HP);
        Assert.Equal(-1, unit.GetEffect(504).Seconds);

        var attacker = Summon(game, f2, 12);
        game.DoUnitAttack(f2, new RequestUnitAttack { UnitID = attacker.ID, TargetID = unit.ID, Type = AttackType.MELEE });
        // The attacker's Rage template deals a first hit of 10, leaving 40, and the regen effect's
        // Seconds changes from −1 to 0.
        Assert.Equal(40.0, unit.HP);
        Assert.Equal(0, unit.GetEffect(504).Seconds);
    }

    // unit commands go to the server as custom events and come back as the same command
    [Fact]
    public void UnitCommandsTravelAsCustomEventsAndChipKindsMapBothWays()
    {
        // A position-sync command is serialized into a custom-event request and then deserialized
        // back, as the server would echo it.
        var cmd = new DynamicUnitCommandSyncPosition(1.5f);
        cmd.setOwnerInstanceId(7);
        var sent = Assert.IsType<RequestUnitCustomEvent>(DynamicUnitCommandSerializer.createCommnad(cmd));
        // The owner instance id becomes the UnitID, and the event id and encoded Param are pinned
        // exactly.
        Assert.Equal((7, (int)UnitCustomEvent.syncPosition, 98304), (sent.UnitID, sent.EventID, sent.Param));

        var back = DynamicUnitCommandDeserializer.createCommand(
            new UnitCustomEventData { UnitID = sent.UnitID, TargetID = sent.TargetID, EventID = sent.EventID, Param = sent.Param }, 4);
        var sync = Assert.IsType<DynamicUnitCommandSyncPosition>(back);
        Assert.Equal((1.5f, 7, 4), (sync.position, sync.ownerInstanceId, sync.packetIndex));

        // Every local chip kind except None must map to the server kind and back to itself.
        foreach (ChipKindLocal k in Enum.GetValues(typeof(ChipKindLocal)))
            if (k != ChipKindLocal.None)
                Assert.Equal(k, ChipKindMapper.map(ChipKindMapper.map(k)));
    }

    // the shipyard's default body holds the first slot until an upgraded part is put in
    [Fact]
    public void ShipYardSlotHoldsTheDefaultBodyUntilAnUpgradedPartTakesIt()
    {
        // Tracks OnAbilitySelected calls as (id, on) pairs to check which ability is swapped out
        // and which is swapped in.
        var ship = new ShipYardProfile();
        var selected = new List<(int, bool)>();
        ship.OnAbilitySelected += (id, on) => selected.Add((id, on));

        ship.SetSlotEnabled(1, true);
        // Enabling slot 1 puts the default 8050 in it.
        Assert.Equal(8050, ship.GetSlotAbility(1));

        // Selecting 8150, which has no level set, leaves the default in place.
        ship.SetAbilitySelected(8150, true);
        Assert.Equal(8050, ship.GetSlotAbility(1));

        ship.SetAbilityLevel(8100, 1);
        selected.Clear();
        // Once 8100 has level 1, selecting it replaces the default, and the events report 8050 off
        // and then 8100 on.
        ship.SetAbilitySelected(8100, true);
        Assert.Equal(8100, ship.GetSlotAbility(1));
        Assert.Equal(new[] { (8050, false), (8100, true) }, selected);

        // Deselecting the part puts the default 8050 back in the slot.
        ship.SetAbilitySelected(8100, false);
        Assert.Equal(8050, ship.GetSlotAbility(1));
    }

    // sharing on all three networks gives all bonuses once
    [Fact]
    public void SharingOnAllThreeNetworksGivesAllBonuses()
    {
        var bonuses = new SocialSharedBonuses { BonusEndTime = DateTime.Now.AddDays(1) };
        int all = 0;
        bonuses.GetAllBonuses += () => all++;

        bonuses.RecieveChickenBonus(new SharedChick { Type = ChickenType.facebook, Percent = 10, BonusType = 2 });
        // The same network reported twice still counts once: one Facebook bonus, and not all
        // bonuses.
        bonuses.RecieveChickenBonus(new SharedChick { Type = ChickenType.facebook, Percent = 10, BonusType = 2 });
        Assert.True(bonuses.IsFacebook);
        Assert.Equal(new[] { "Facebook" }, bonuses.Bonuses.Select(b => b.BonusName));
        Assert.False(bonuses.IsAllBonuses);

        bonuses.RecieveChickenBonus(new SharedChick { Type = ChickenType.twitter, Percent = 10, BonusType = 2 });
        bonuses.RecieveChickenBonus(new SharedChick { Type = ChickenType.instagramm, Percent = 10, BonusType = 2 });
        Assert.True(bonuses.IsAllBonuses);
        // GetAllBonuses fires once, when the third network completes the set.
        Assert.Equal(1, all);

        var saved = new SocialSharedBonuses(); // read back from the profile's save
        // The template restores the flags into a new object, as a profile load would.
        saved.UpdateFromJSONTemplate(bonuses.GetJSONTemplate());
        Assert.True(saved.IsAllBonuses && saved.IsFacebook);
    }

    // a Google Play receipt gives its order id, or the md5 of token and time when it has none
    static string Receipt(string orderId) =>
        Json.ToJson(new Dictionary<string, string>
        {
            ["Store"] = "GooglePlay", ["TransactionID"] = "",
            ["Payload"] = Json.ToJson(new Dictionary<string, string>
            {
                ["json"] = "{\"orderId\":\"" + orderId + "\",\"purchaseToken\":\"tok\",\"purchaseTime\":12}", ["signature"] = "s"
            })
        });

    [Fact]
    public void ReceiptTransactionIdIsTheOrderIdOrTheHashOfTokenAndTime()
    {
        var receipt = PurchaseReceipt.Parse(Receipt("GPA.1"));
        Assert.Equal("GPA.1", receipt.TransactionID);
        Assert.Equal("s", receipt.ParsedPayload.Signature);
        // With an empty orderId, the id is the md5 hex of the token and time joined as text: "tok"
        // and 12 give "tok12".
        Assert.Equal(HashUtil.md5HexDigest("tok12"), PurchaseReceipt.Parse(Receipt("")).TransactionID);
    }

    // the host's part: the netConfig prefab as the Inspector sets it (the address the validator and the time server are under)
    static bool netConfigAdded;
    /// <summary>
    /// The static flag makes the builder register only once per process, even though this class and
    /// the widgets tests both call it.
    /// </summary>
    internal static void NetConfigPrefab()
    {
        if (!netConfigAdded)
            Engine.AddBuilder("Config/netConfig", go => go.AddComponent<NetConfig>().connections = new[] { new ConnectionDesc { cmsUrl = "" } });
        netConfigAdded = true;
    }

    static void Frames(float seconds)
    {
        // Advances time by whole frames until the given seconds have passed, so it needs a
        // positive FrameStep.
        for (float t = 0; t < seconds; t += Engine.FrameStep)
            Engine.RunFrame();
    }

    // a purchase is reported failed until initialised and when unpaid; a paid one succeeds with its order id
    [Fact]
    public void PurchaseSucceedsOnlyWhenPaidAndValidated()
    {
        NetConfigPrefab();
        var manager = new GameObject("purchases").AddComponent<PurchasesManager>();
        var failed = new List<(string, string)>();
        var bought = new List<(string, string)>();
        manager.onPurchaseFailed.AddListener((id, why) => failed.Add((id, why)));
        manager.onPurchaseSucceeded.AddListener((id, tr) => bought.Add((id, tr)));

        // A buy before init is reported at once as failed with "not initialized".
        manager.Buy("gems");
        Assert.Equal(("gems", "not initialized"), failed.Single());

        manager.init("user", new[] { new ProductID { unityID = "gems", playMarketID = "gems", appStoreID = "gems", type = ProductType.Consumable } });
        Frames(0.1f);
        Assert.True(manager.IsInit);

        // With no test purchase result set, the buy goes unpaid and adds a second failure.
        manager.Buy("gems");
        Frames(1f);
        Assert.Equal(2, failed.Count);
        Assert.Empty(bought);

        // The test store returns a receipt with order id GPA.7; the finally block resets it to
        // null so later tests start unpaid.
        UnityPurchasing.SetTestPurchaseResult(p => Receipt("GPA.7"));
        try
        {
            manager.Buy("gems");
            Frames(1.5f);
        }
        finally { UnityPurchasing.SetTestPurchaseResult(null); }
        Assert.Equal(("gems", "GPA.7"), bought.Single());
        // The paid buy adds a success and no new failure.
        Assert.Equal(2, failed.Count);
    }
}

/*
 * Holds the game's static configuration in public static fields. The fields are filled from a JSON
 * resource and can then be read from anywhere. init reads the JSON text from the supplied
 * CachableResourceLoader, deserializes it into a StaticInfoTemplate and passes it to
 * UpdateFromTemplate. UpdateFromTemplate copies the scalar settings from the template's se section
 * and rebuilds each table by passing every template entry through the matching FromTemplate
 * factory. The lookup methods scan those arrays and return the first match or null, so they depend
 * on one of the two loading methods having run first. GetUnitsModeLimit and GetMoveDuration pick a
 * per-mode value from the current Profile game type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A static holder: every field and method is static, so an instance created through the public
/// constructor carries no state of its own.
/// </summary>
public class Info
{
    public Info()
    {
    }

    private const string STATIC_DATA_FILE = "static.json";

    /// <summary>
    /// Per-mode unit limits and move durations, read by GetUnitsModeLimit and GetMoveDuration. Pve
    /// and Zombie share the map pair. The limits are stored as float and truncated to int when
    /// read.
    /// </summary>
    public static float modeMapLimit;
    public static float modeMapDuration;
    public static float modeRaidLimit;
    public static float modeRaidDuration;
    public static float modeArenaLimit;
    public static float modeArenaDuration;

    public static float tome2Price;
    public static float tome3Price;
    /// <summary>
    /// Dock slot prices always use fixed resource kinds, set in UpdateFromTemplate: slot 1 costs
    /// Gold and slot 2 costs Teeth. Only the amount comes from the template.
    /// </summary>
    public static ResourceCount dockSlot1Price;
    public static ResourceCount dockSlot2Price;

    public static float raidRefreshPrice;
    public static float raidTime;
    public static float seaTicketsCount;
    public static float seaTicketsResetTime;
    public static float arenaTicketsCount;
    public static float arenaTicketsResetTime;
    public static float cooldownTimeDelta;
    public static float cooldownTimeOn;
    public static float cooldownCost;
    public static float cooldownTimeOff;

    public static float ticketsPerDay;
    public static float arenaWaiting;


    public static float maskBlueQuantity;
    public static float maskRedQuantity;
    public static float maskGoldQuantity;

    public static float raidUpdate;
    public static float collectorStartTime;
    public static float collectorDelayTime;
    public static float raidStartTime;
    public static float raidDelayTime;
    public static float seaStartTime;
    public static float seaDelayTime;
    public static float fbFirstLoginTeethReward;

    public static float getSeaTicketsCount;
    public static float getSeaTicketsPrice;

    public static float minSeaFriendDistance;

    public static float nullTurnsToLose;

    public static float dailyRewardStartTime;
    public static float dailyRewardDeltaTime;

    public static float basketBonusTime;
    
    public static float distanceSAStart;
    public static float distanceSAStep;
    public static float minFriendDisSA;

    public static float karmaMin;
    public static float karmaMax;
    public static float karmaStartUp;

    public static float offlineRaidCheckBase;
    public static float offlineRaidCheckStep;
    public static float offlineRaidCheckMin;


    public static float parallaxGyroFactor;
    public static float parallaxInertia;
    /// <summary>
    /// Always three entries, taken in order from the template's pl1, pl2 and pl3.
    /// </summary>
    public static float[] parallaxLayers;

    /// <summary>
    /// Set from a fixed five-element array in code rather than from the template, and reassigned on
    /// every UpdateFromTemplate call.
    /// </summary>
    public static float[] forgottenLandsPercents;
    public static float chestSpeedUpByAds;
    /// <summary>
    /// Kept as a float like every other se value, so callers compare it numerically rather than as
    /// a bool.
    /// </summary>
    public static float isChestAdsBtnExist;
    public static float chestAdsBtnCheckTime;

    public static float addCallResQByAds;
    public static float callResPanelDuration;

    public static float addRaidTimeByAds;
    public static float addRaidTimeDuration;

    public static float speedUpBuildingByAds;

    public static float lifeTimeSideMapBtns;

    public static float arenaWaitingForSlowDev;

    public static float tutorSkipChapterTime;

    public static float jumperOffDistance;

    /// <summary>
    /// Each table is replaced by a newly allocated array on every UpdateFromTemplate call. Code
    /// that kept a reference to an earlier array keeps seeing the old data.
    /// </summary>
    public static ItemInfo[] items;
    public static ItemSecondParamsInfo[] itemSecondParams;
    public static BossInfo[] bosses;
    public static HeroInfo[] heroes;
    public static HeroUpgradeInfo[] heroUpgrades;
    public static HeroAbilityUpgradeInfo[] heroAbilityUpgrades;
    public static UnitInfo[] units;
    public static PetInfo[] pets;
    public static SkillsInfo[] skills;
    public static TowerUpgradeInfo[] towerUpgrades;
    public static TavernInfo[] taverns;
    public static GateInfo[] gates;
    public static BuildingInfo[] buildings;
    /// <summary>
    /// The two mines are single objects rather than tables, built with their resource kind fixed in
    /// code: Gold for goldMine and Metal for metalMine.
    /// </summary>
    public static MineInfo goldMine;
    public static MineInfo metalMine;
    public static PvELevelInfo[] levels;
    public static ZombieLevelInfo[] zombyLevels;
    public static RaidLevelInfo[] raids;
    public static ExperienceInfo[] experience;
    public static RuneReelInfo[] runeReel;
    public static StoreInfo[] store;
    public static ChipInfo[] chips;
    public static DockInfo[] docks;
    public static SeaChipInfo[] seaChips;
    public static SeaUnitInfo[] seaUnits;
    public static SeaBoostInfo[] seaBoosts;
    public static RaidChanceInfo[] raidChances;
    public static RaidDangerInfo[] raidDangers;
    public static AchieveInfo[] achieves;
    public static DailyRewardInfo[] dailyRewards;
    public static SellStorageInfo[] sellStorages;
    public static PanelDecorationInfo[] panelDecorations;
    public static WindowClosingInfo[] windowClosings;

    public static RewardInfo[] rewards;

    public static InviteRewardInfo[] inviteRewards;

    public static MusicInfo[] music;
    public static LanguageActiveInfo[] languages;
    public static ChestInfo[] chests;

    public static RatingInfo[] ratings;
    public static StartResInfo[] startResources;
    public static MoneyInfo[] money;

    public static BotPowerInfo[] botPowers;
    public static TutorialEnemyInfo[] tutorialEnemies;
    /// <summary>
    /// Set to true only by init, after loading completes. UpdateFromTemplate never changes it, and
    /// the public setter lets other code reset it.
    /// </summary>
    public static bool IsInited { get; set; }

    /// <summary>
    /// Kept by init on the first successful call. Later calls return early and do not replace it.
    /// </summary>
    private static CachableResourceLoader _resourceLoder;

    /// <summary>
    /// Loads the configuration once. After IsInited is true, further calls return at once and
    /// ignore the loader passed in. The flag is set only after parsing and UpdateFromTemplate both
    /// finish, so if either throws, IsInited stays false and a later call tries again. The template
    /// is applied with saveLocal false.
    /// </summary>
    public static void init(CachableResourceLoader resourceLoder)
    {
        if (IsInited)
            return;

        _resourceLoder = resourceLoder;

        string jsonString = _resourceLoder.getResourceContent();
        var template = Json.ToObject<StaticInfoTemplate>(jsonString);
        UpdateFromTemplate(template, false);
        IsInited = true;
    }

    /// <summary>
    /// Overwrites every scalar setting and rebuilds every table from the template, so it can be
    /// called again to replace data that is already loaded. Each template array is read through
    /// Length, so a null array throws part-way through. In that case, fields assigned before it
    /// already hold new values while later fields keep their old ones.
    /// </summary>
    public static void UpdateFromTemplate(StaticInfoTemplate template, bool saveLocal = true)
    {
        modeMapLimit = template.se.mml;
        modeMapDuration = template.se.mmd;
        modeRaidLimit = template.se.mrl;
        modeRaidDuration = template.se.mrd;
        modeArenaLimit = template.se.mal;
        modeArenaDuration = template.se.mad;

        tome2Price = template.se.t2p;
        tome3Price = template.se.t3p;
        // The float amounts are cast to int, which truncates toward zero: a template value of
        // 149.9 becomes a price of 149.
        dockSlot1Price = new ResourceCount(ResourceKind.Gold, (int)template.se.d1p);
        dockSlot2Price = new ResourceCount(ResourceKind.Teeth, (int)template.se.d2p);

        raidRefreshPrice = template.se.rrp;
        raidTime = template.se.rtm;
        seaTicketsCount = template.se.stq;
        seaTicketsResetTime = template.se.stt;
        arenaTicketsCount = template.se.atq;
        arenaTicketsResetTime = template.se.att;
        cooldownTimeDelta = template.se.ict;
        cooldownTimeOn = template.se.ion;
        cooldownCost = template.se.icc;
        cooldownTimeOff = template.se.iof;

        ticketsPerDay = template.se.tpd;
        arenaWaiting = template.se.awt;

        maskBlueQuantity = template.se.mbq;
        maskRedQuantity = template.se.mrq;
        maskGoldQuantity = template.se.mgq;
        raidUpdate = template.se.rup;
        collectorStartTime = template.se.cst;
        collectorDelayTime = template.se.cdt;
        raidStartTime = template.se.rst;
        raidDelayTime = template.se.rdt;
        seaStartTime = template.se.sst;
        seaDelayTime = template.se.sdt;
        fbFirstLoginTeethReward = template.se.fbr;
        getSeaTicketsCount = template.se.stc;
        getSeaTicketsPrice = template.se.stp;

        minSeaFriendDistance = template.se.sfd;

        nullTurnsToLose = template.se.ntl;

        dailyRewardStartTime = template.se.drs;
        dailyRewardDeltaTime = template.se.drd;

        basketBonusTime = template.se.bbt;

        distanceSAStart = template.se.dss;
        distanceSAStep = template.se.dsd;
        minFriendDisSA = template.se.mfd;

        karmaMin = template.se.kmi;
        karmaMax = template.se.kma;
        karmaStartUp = template.se.ksu;

        offlineRaidCheckBase = template.se.ocb;
        offlineRaidCheckStep = template.se.ocs;
        offlineRaidCheckMin = template.se.ocm;

        parallaxGyroFactor = template.se.pxg;
        parallaxInertia = template.se.pxi;
        // Layer factors are kept in the template's order: pl1 is index 0 and pl3 is index 2.
        parallaxLayers = new float[]
        {
            template.se.pl1,
            template.se.pl2,
            template.se.pl3
        };

        forgottenLandsPercents = new float[] { 100, 70, 50, 30, 15 };
        chestSpeedUpByAds = template.se.csuba;
        isChestAdsBtnExist = template.se.icabe;
        chestAdsBtnCheckTime = template.se.cabct;

        addCallResQByAds = template.se.acrqba;
        callResPanelDuration = template.se.crpd;

        addRaidTimeByAds = template.se.artba;
        addRaidTimeDuration = template.se.artd;

        speedUpBuildingByAds = template.se.subba;

        lifeTimeSideMapBtns = template.se.ltsmb;

        arenaWaitingForSlowDev = template.se.awfsd;

        tutorSkipChapterTime = template.se.tsct;

        jumperOffDistance = template.se.jod;

         // From here on, each table gets an array the same length as its template array, filled
         // index for index, so table order matches the JSON order.
         rewards = new RewardInfo[template.rw.Length];
        for (int i = 0; i < template.rw.Length; i++)
        {
            rewards[i] = RewardInfo.FromTemplate(template.rw[i]);
        }

        inviteRewards = new InviteRewardInfo[template.ir.Length];
        for (int i = 0; i < template.ir.Length; i++)
        {
            inviteRewards[i] = InviteRewardInfo.FromTemplate(template.ir[i]);
        }

        items = new ItemInfo[template.it.Length];
        for (int i = 0; i < template.it.Length; i++)
        {
            items[i] = ItemInfo.FromTemplate(template.it[i]);
        }

        itemSecondParams = new ItemSecondParamsInfo[template.ip.Length];
        for (int i = 0; i < template.ip.Length; i++)
        {
            itemSecondParams[i] = ItemSecondParamsInfo.FromTemplate(template.ip[i]);
        }

        bosses = new BossInfo[template.bs.Length];
        for (int i = 0; i < template.bs.Length; i++)
        {
            bosses[i] = BossInfo.FromTemplate(template.bs[i]);
            // A boss's race comes from its position, not from its entry: index 0 gets (RaceKind)1
            // and index 2 gets (RaceKind)3. This assignment runs after FromTemplate, so reordering
            // the template's bs array changes every boss's race.
            bosses[i].Race = (RaceKind)(i + 1);
        }

        heroAbilityUpgrades = new HeroAbilityUpgradeInfo[template.ha.Length];
        for (int i = 0; i < template.ha.Length; i++)
        {
            heroAbilityUpgrades[i] = HeroAbilityUpgradeInfo.FromTemplate(template.ha[i]);
        }

        heroes = new HeroInfo[template.hr.Length];
        for (int i = 0; i < template.hr.Length; i++)
        {
            heroes[i] = HeroInfo.FromTemplate(template.hr[i]);
        }

        heroUpgrades = new HeroUpgradeInfo[template.hu.Length];
        for (int i = 0; i < template.hu.Length; i++)
        {
            heroUpgrades[i] = HeroUpgradeInfo.FromTemplate(template.hu[i]);
        }

        units = new UnitInfo[template.un.Length];
        for (int i = 0; i < template.un.Length; i++)
        {
            units[i] = UnitInfo.FromTemplate(template.un[i]);
        }

        pets = new PetInfo[template.pt.Length];
        for (int i = 0; i < template.pt.Length; i++)
        {
            pets[i] = PetInfo.FromTemplate(template.pt[i]);
        }

        skills = new SkillsInfo[template.sk.Length];
        for (int i = 0; i < template.sk.Length; i++)
        {
            skills[i] = SkillsInfo.FromTemplate(template.sk[i]);
        }

        towerUpgrades = new TowerUpgradeInfo[template.tw.Length];
        for (int i = 0; i < template.tw.Length; i++)
        {
            towerUpgrades[i] = TowerUpgradeInfo.FromTemplate(template.tw[i]);
        }

        // Tavern rows arrive one per level and are grouped by id, keeping template order within
        // each group. For example, ids [1, 1, 2] produce two groups, {1: [a, b]} and {2: [c]}.
        // Each group becomes one TavernInfo, so taverns.Length is the number of distinct ids, and
        // an array index is not the tavern id.
        var tavernLevels = new Dictionary<int, List<StaticInfoTemplate.TavernLevelTemplate>>();
        foreach (var tlt in template.tv)
        {
            if (tavernLevels.ContainsKey(tlt.id))
                tavernLevels[tlt.id].Add(tlt);
            else
                tavernLevels.Add(tlt.id, new List<StaticInfoTemplate.TavernLevelTemplate>() { tlt });
        }
        // The array is sized after grouping, because the number of distinct ids is not known until
        // every row has been seen.
        taverns = new TavernInfo[tavernLevels.Count];
        int tavernIndex = 0;
        foreach (var tl in tavernLevels)
        {
            taverns[tavernIndex++] = TavernInfo.FromLevelTemplates(tl.Value.ToArray());
        }

        // The mine templates are single objects, not arrays, so no loop is needed. The resource
        // kind is supplied here rather than read from the template.
        goldMine = MineInfo.FromTemplate(ResourceKind.Gold, template.gm);
        metalMine = MineInfo.FromTemplate(ResourceKind.Metal, template.mm);

        gates = new GateInfo[template.gt.Length];
        for (int i = 0; i < template.gt.Length; i++)
        {
            gates[i] = GateInfo.FromTemplate(template.gt[i]);
        }

        buildings = new BuildingInfo[template.bl.Length];
        for (int i = 0; i < template.bl.Length; i++)
        {
            buildings[i] = BuildingInfo.FromTemplate(template.bl[i]);
        }

        levels = new PvELevelInfo[template.lv.Length];
        for (int i = 0; i < template.lv.Length; i++)
        {
            levels[i] = PvELevelInfo.FromTemplate(template.lv[i]);
        }

        zombyLevels = new ZombieLevelInfo[template.zm.Length];
        for (int i = 0; i < template.zm.Length; i++)
        {
            zombyLevels[i] = ZombieLevelInfo.FromTemplate(template.zm[i]);
        }

        raids = new RaidLevelInfo[template.rd.Length];
        for (int i = 0; i < template.rd.Length; i++)
        {
            raids[i] = RaidLevelInfo.FromTemplate(template.rd[i]);
        }

        experience = new ExperienceInfo[template.ex.Length];
        for (int i = 0; i < template.ex.Length; i++)
        {
            experience[i] = ExperienceInfo.FromTemplate(template.ex[i]);
        }

        runeReel = new RuneReelInfo[template.rr.Length];
        for (int i = 0; i < template.rr.Length; i++)
        {
            runeReel[i] = RuneReelInfo.FromTemplate(template.rr[i]);
        }

        store = new StoreInfo[template.st.Length];
        for (int i = 0; i < template.st.Length; i++)
        {
            store[i] = StoreInfo.FromTemplate(template.st[i]);
        }

        languages = new LanguageActiveInfo[template.al.Length];
        for (int i = 0; i < template.al.Length; i++)
        {
            languages[i] = LanguageActiveInfo.FromTemplate(template.al[i]);
        }

        chips = new ChipInfo[template.ch.Length];
        for (int i = 0; i < template.ch.Length; i++)
        {
            chips[i] = ChipInfo.FromTemplate(template.ch[i]);
        }

        chips = new ChipInfo[template.ch.Length];
        for (int i = 0; i < template.ch.Length; i++)
        {
            chips[i] = ChipInfo.FromTemplate(template.ch[i]);
        }

        docks = new DockInfo[template.dc.Length];
        for (int i = 0; i < template.dc.Length; i++)
        {
            docks[i] = DockInfo.FromTemplate(template.dc[i]);
        }

        seaChips = new SeaChipInfo[template.sc.Length];
        for (int i = 0; i < template.sc.Length; i++)
        {
            seaChips[i] = SeaChipInfo.FromTemplate(template.sc[i]);
        }

        seaUnits = new SeaUnitInfo[template.su.Length];
        for (int i = 0; i < template.su.Length; i++)
        {
            seaUnits[i] = SeaUnitInfo.FromTemplate(template.su[i]);
        }

        seaBoosts = new SeaBoostInfo[template.sb.Length];
        for (int i = 0; i < template.sb.Length; i++)
        {
            seaBoosts[i] = SeaBoostInfo.FromTemplate(template.sb[i]);
        }

        raidChances = new RaidChanceInfo[template.rs.Length];
        for (int i = 0; i < template.rs.Length; i++)
        {
            raidChances[i] = RaidChanceInfo.FromTemplate(template.rs[i]);
        }

        raidDangers = new RaidDangerInfo[template.rg.Length];
        for (int i = 0; i < template.rg.Length; i++)
        {
            raidDangers[i] = RaidDangerInfo.FromTemplate(template.rg[i]);
        }

        achieves = new AchieveInfo[template.ac.Length];
        for (int i = 0; i < template.ac.Length; i++)
        {
            achieves[i] = AchieveInfo.FromTemplate(template.ac[i]);
        }

        dailyRewards = new DailyRewardInfo[template.dr.Length];
        for (int i = 0; i < template.dr.Length; i++)
        {
            dailyRewards[i] = DailyRewardInfo.FromTemplate(template.dr[i]);
        }

        sellStorages = new SellStorageInfo[template.ss.Length];
        for (int i = 0; i < template.ss.Length; i++)
        {
            sellStorages[i] = SellStorageInfo.FromTemplate(template.ss[i]);
        }

        panelDecorations = new PanelDecorationInfo[template.pd.Length];
        for (int i = 0; i < template.pd.Length; i++)
        {
            panelDecorations[i] = PanelDecorationInfo.FromTemplate(template.pd[i]);
        }

        windowClosings = new WindowClosingInfo[template.cl.Length];
        for (int i = 0; i < template.cl.Length; i++)
        {
            windowClosings[i] = WindowClosingInfo.FromTemplate(template.cl[i]);
        }

        music = new MusicInfo[template.mu.Length];
        for (int i = 0; i < template.mu.Length; i++)
        {
            music[i] = MusicInfo.FromTemplate(template.mu[i]);
        }

        chests = new ChestInfo[template.cs.Length];
        for (int i = 0; i < template.cs.Length; i++)
        {
            chests[i] = ChestInfo.FromTemplate(template.cs[i]);
        }

        ratings = new RatingInfo[template.rt.Length];
        for (int i = 0; i < template.rt.Length; i++)
        {
            ratings[i] = RatingInfo.FromTemplate(template.rt[i]);
        }

        startResources = new StartResInfo[template.sr.Length];
        for (int i = 0; i < template.sr.Length; i++)
        {
            startResources[i] = StartResInfo.FromTemplate(template.sr[i]);
        }

        money = new MoneyInfo[template.mn.Length];
        for (int i = 0; i < template.mn.Length; i++)
        {
            money[i] = MoneyInfo.FromTemplate(template.mn[i]);
        }

        botPowers = new BotPowerInfo[template.bp.Length];
        for (int i = 0; i < template.bp.Length; i++)
        {
            botPowers[i] = BotPowerInfo.FromTemplate(template.bp[i]);
        }

        tutorialEnemies = new TutorialEnemyInfo[template.te.Length];
        for (int i = 0; i < template.te.Length; i++)
        {
            tutorialEnemies[i] = TutorialEnemyInfo.FromTemplate(template.te[i]);
        }
    }

    /// <summary>
    /// Linear scan that returns the first hero whose id matches, or null when none does. Throws if
    /// heroes has not been loaded yet.
    /// </summary>
    public static HeroInfo GetHeroById(int id)
    {
        foreach (HeroInfo hero in heroes)
        {
            if (hero.id == id)
                return hero;
        }
        return null;
    }

    /// <summary>
    /// Collects the upgrade rows whose rarity equals the hero's rarity and sorts them by ascending
    /// level. For example, levels [3, 1, 2] come back as [1, 2, 3]. Returns a new array on every
    /// call and an empty one when nothing matches. A null hero throws when its rarity is read.
    /// </summary>
    public static HeroUpgradeInfo[] GetHeroUpgrades(HeroInfo hero)
    {
        var heroUpgradesList = new List<HeroUpgradeInfo>();
        for (int i = 0; i < heroUpgrades.Length; i++)
        {
            var hup = heroUpgrades[i];
            if (hup.rarity == hero.rarity)
                heroUpgradesList.Add(hup);
        }
        heroUpgradesList.Sort((x, y) => x.level - y.level);
        return heroUpgradesList.ToArray();
    }

    /// <summary>
    /// Array.FindAll returns a new array, so the in-place Array.Sort orders only this copy and
    /// leaves heroAbilityUpgrades untouched. The result is all rows for the ability, in ascending
    /// Level order, or an empty array when the id has none.
    /// </summary>
    public static HeroAbilityUpgradeInfo[] GetHeroAbilityUpgrades(int abilityId)
    {
        var abilities = Array.FindAll(heroAbilityUpgrades, x => x.Id == abilityId);
        Array.Sort(abilities, (x, y) => x.Level - y.Level);
        return abilities;
    }

    public static PetInfo GetPetById(int id)
    {
        foreach (PetInfo pet in pets)
        {
            if (pet.id == id)
                return pet;
        }
        return null;
    }

    /// <summary>
    /// Same first-match scan, but it compares the Id property rather than a lowercase id field.
    /// </summary>
    public static SkillsInfo GetSkillsById(int id)
    {
        foreach (var s in skills)
        {
            if (s.Id == id)
                return s;
        }

        return null;
    }

    public static SeaBoostInfo GetSeaBoostInfoById(int id)
    {
        foreach (var s in seaBoosts)
        {
            if (s.id == id)
                return s;
        }
        return null;
    }

    /// <summary>
    /// Keyed by level rather than id. The first row with that level wins, and null is returned when
    /// no row has it.
    /// </summary>
    public static TowerUpgradeInfo GetTowerUpgradeByLevel(int level)
    {
        foreach (var tower in towerUpgrades)
        {
            if (tower.level == level)
                return tower;
        }
        return null;
    }

    public static ItemInfo GetItemById(int id)
    {
        foreach (ItemInfo item in items)
        {
            if (item.id == id)
                return item;
        }
        return null;
    }

    /// <summary>
    /// Array.Find returns the first match, or the type's default value when nothing matches, so
    /// callers must check the result.
    /// </summary>
    public static RaidLevelInfo GetRaidData(int id)
    {
        return Array.Find(raids, rd => rd.id == id);
    }

    public static PvELevelInfo GetLevelData(int id)
    {
        return Array.Find(levels, lvl => lvl.id == id);
    }

    public static ZombieLevelInfo GetZombieData(int id)
    {
        return Array.Find(zombyLevels, zmb => zmb.id == id);
    }

    /// <summary>
    /// When the id is missing, an error is logged but null is still returned. Callers must handle
    /// null themselves.
    /// </summary>
    public static RaidDangerInfo getRaidDangerForDifficulty(int difficultyId)
    {
        var raidDanger = Array.Find(raidDangers, x => x.id == difficultyId);

        if (raidDanger == null)
        {
            Debug.LogError("RaidDangerInfo not found for id: " + difficultyId);
        }

        return raidDanger;
    }

    public static GateInfo getGateInfo(int gateLevel)
    {
        var gate = Array.Find(gates, x => x.level == gateLevel);

        if (gate == null)
        {
            Debug.LogError("gates not found for level: " + gateLevel);
        }

        return gate;
    }

    public static SeaUnitInfo getSeaUnitInfo(int unitId)
    {
        var unit = Array.Find(seaUnits, x => x.id == unitId);

        if (unit == null)
        {
            Debug.LogError("sea unit not found for id = " + unitId);
        }

        return unit;
    }

    /// <summary>
    /// Matches on both fields: the abilityId argument is compared with each dock's id, and the
    /// level must also be equal. A missing pair is logged with both values and returns null.
    /// </summary>
    public static DockInfo getDockInfo(int abilityId, int level)
    {
        var dock = Array.Find(docks, x => x.id == abilityId && x.level == level);

        if (dock == null)
        {
            Debug.LogErrorFormat("dock info not found for id = {0} and level = {1}", abilityId, level);
        }

        return dock;
    }

    /// <summary>
    /// Rebuilds the text on every read. The header has no trailing newline, so the first entry
    /// follows it on the same line, and every entry ends with a newline.
    /// </summary>
    public static string ReelInfo
    {
        get
        {
            string info = "RuneRealData:";
            for (int i = 0; i < runeReel.Length; i++)
            {
                info += runeReel[i].ToString() + "\n";
            }
            return info;
        }
    }

    public static BossInfo GetBossById(int bossId)
    {
        return Array.Find(bosses, bs => bs.Id == bossId);
    }

    /// <summary>
    /// While scanning, it collects every id it passes into a newline-separated string. The string
    /// is thrown away when a match is found. It is logged only on a miss, when it lists every unit
    /// id in the table.
    /// </summary>
    public static UnitInfo GetUnitById(int unitId)
    {
        string unitIds = string.Empty;
        foreach (UnitInfo unit in units)
        {
            unitIds += unit.Id + "\n";
            if (unit.Id == unitId)
                return unit;
        }
        Debug.LogError(unitIds);
        return null;
    }

    /// <summary>
    /// Searches the store table by id, despite its name. Returns null when the id is absent.
    /// </summary>
    public static StoreInfo GetResourceById(int resourceId)
    {
        foreach (StoreInfo resource in store)
        {
            if (resource.id == resourceId)
                return resource;
        }
        return null;
    }

    /// <summary>
    /// One line per unit, in table order, each ending with a newline. An empty table gives an empty
    /// string.
    /// </summary>
    public static string GetUnitsInfo()
    {
        string info = string.Empty;
        for (int i = 0; i < units.Length; i++)
        {
            info += units[i].ToString() + "\n";
        }
        return info;
    }

    public static string GetBuildingsInfo()
    {
        string info = string.Empty;
        for (int i = 0; i < buildings.Length; i++)
        {
            info += buildings[i].ToString() + "\n";
        }
        return info;
    }

    public static PanelDecorationInfo GetPanelDecorationById(int id)
    {
        foreach (PanelDecorationInfo panel in panelDecorations)
        {
            if (panel.id == id)
                return panel;
        }
        return null;
    }

    public static WindowClosingInfo GetWindowClosingById(int id)
    {
        foreach (WindowClosingInfo panel in windowClosings)
        {
            if (panel.id == id)
                return panel;
        }
        return null;
    }

    public static RewardInfo GetRewardById(int id)
    {
        foreach (RewardInfo reward in rewards)
        {
            if (reward.id == id)
                return reward;
        }
        return null;
    }

    /// <summary>
    /// One line per reward, showing its id and the number of resources it has. A reward with a null
    /// resources array throws here.
    /// </summary>
    static public string GetRewardInfo()
    {
        string rewardInfo = string.Empty;
        foreach (RewardInfo reward in rewards)
        {
            rewardInfo += string.Format("Reward - id:{0}, resource count:{1} \n",reward.id, reward.resources.Length);
        }
        return rewardInfo;
    }

    public static SellStorageInfo GetSellStorage(int id)
    {
        foreach (SellStorageInfo item in sellStorages)
        {
            if (item.id == id)
                return item;
        }
        return null;
    }

    /// <summary>
    /// Pve and Zombie both use the map limit. The float is truncated, so a limit of 5.9 returns 5.
    /// Any other game type logs an error and returns 1.
    /// </summary>
    public static int GetUnitsModeLimit()
    {
        switch (Profile.instance.GameType)
        {
            case BattlefieldType.Pve:
            case BattlefieldType.Zombie:
                return (int)modeMapLimit;
            case BattlefieldType.Raid:
                return (int)modeRaidLimit;
            case BattlefieldType.Arena:
                return (int)modeArenaLimit;

            default:
                Debug.LogError("GameType not supported: " + Profile.instance.GameType);
                break;
        }
        return 1;
    }

    /// <summary>
    /// Same mode selection as GetUnitsModeLimit, but the value is returned as a float without
    /// truncation. Unsupported modes log an error and return 1.
    /// </summary>
    public static float GetMoveDuration()
    {
        switch (Profile.instance.GameType)
        {
            case BattlefieldType.Pve:
            case BattlefieldType.Zombie:
                return modeMapDuration;
            case BattlefieldType.Raid:
                return modeRaidDuration;
            case BattlefieldType.Arena:
                return modeArenaDuration;

            default:
                Debug.LogError("GameType not supported: " + Profile.instance.GameType);
                break;
        }
        return 1;
    }


    /// <summary>
    /// Deletes the discount-counter PlayerPrefs key of each item in the current store table when
    /// that key exists. Keys belonging to items no longer in the table are left alone.
    /// </summary>
    public static void ResetStoreItemsDiscountCounter()
    {
        foreach (StoreInfo item in store)
        {
            if (PlayerPrefs.HasKey(item.discounCountertKey))
                PlayerPrefs.DeleteKey(item.discounCountertKey);
        }
    }

    public static ChestInfo GetChestById(int id)
    {
        foreach (var ci in chests)
        {
            if (ci.id == id)
                return ci;
        }
        return null;
    }

    /// <summary>
    /// Keyed by arenaId rather than id. Returns the first rating for that arena, or null.
    /// </summary>
    public static RatingInfo GetRatingByArenaId(int id)
    {
        foreach (var ri in ratings)
        {
            if (ri.arenaId == id)
                return ri;
        }
        return null;
    }
}

/*
 * Holds the player's whole game state as one static instance: resource balances, heroes, items,
 * units, bosses, pets, PvE and raid levels, sea boosts and timers. Profile.init() builds the
 * instance and runs Init, which sets up the achievement manager and restores cooldown and
 * daily-reward slots from TimeManager. Init then creates the ProfileSaver, builds the combined
 * level list, and loads saved data or seeds defaults. Resource writes go through SetResource,
 * which clamps the value, saves it, raises OnResourcesChange and, when experience is gained,
 * recalculates the town level. Battle setup reads GameType and CurrentLevelId to build an enemy
 * army that stays cached until either changes, and three TimeSlots drive the item-upgrade
 * cooldown, raids and daily rewards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using System.Linq;
using System.Text;


public class Profile
{
    private bool initialized = true;
    /// <summary>
    /// Bounds for GetRandomEpisodeIndex; UnityEngine.Random.Range with int arguments excludes the
    /// upper bound, so only 2 or 3 can come out.
    /// </summary>
    const int MIN_RAID_EPISODE = 2;
    const int MAX_RAID_EPISODE = 4;
    /// <summary>
    /// Initial values are written straight to the backing fields, so neither the Episode setter's
    /// level switch and event nor CurrentLevelId's cache reset runs for them.
    /// </summary>
    private int _episode = 6;
    private int _lastVisitedEpisode = 1;
    private int _currentLevelId = 9001;
    /// <summary>
    /// Equipment of the opposing hero, kept apart from the player's items so GetItemById can search
    /// either side by instance id without mixing them.
    /// </summary>
    private List<ItemProfile> enemyHeroItems = new List<ItemProfile>();

    /// <summary>
    /// Backing field for instance; it stays null until init() runs, so anything reading
    /// Profile.instance earlier gets null.
    /// </summary>
    private static Profile __instance = null;

    public event ProfileEventHandler OnTownLevelChange;
    public event ProfileEventHandler OnExperienceChange;
    /// <summary>
    /// Receives the resource kind and the signed change; FireUpdates also sends ResourceKind.None
    /// with a zero delta.
    /// </summary>
    public event ProfileResourceEventHandler OnResourcesChange;
    public event ProfileEventHandler OnHeroesCountChange;
    public event ProfileEventHandler OnCalledHeroesCountChange;
    public event ProfileEventHandler OnItemsCountChange;
    public event ProfileEventHandler OnSeaBoostChange;
    public event ProfileEventHandler OnEpisodeChange;
    public event ProfileEventHandler OnDailyRewardTimerChange;

    /// <summary>
    /// Balance per ResourceKind; a kind with no entry reads as 0 through GetResource and gets its
    /// entry on the first SetResource.
    /// </summary>
    public Dictionary<ResourceKind,int> resources;

    private int mMaxSeaDistance;
    private BattlefieldType _gameType;

    public int arenaIndex = 0;

    /// <summary>
    /// PvE levels followed by raid levels, built once in Init; it takes the elements of PvElevels
    /// and Raidlevels at that moment and is not rebuilt if those arrays are later replaced.
    /// </summary>
    private LevelProfile[] LevelCompilation;

    /// <summary>
    /// Enemy army caches: overrideUnits, when set by OverrideLocationUnits, takes precedence over
    /// _enemyUnits, and resetEnemyUnitsCache clears both.
    /// </summary>
    UnitProfile[] overrideUnits;
    BaseUnitProfile[] _enemyUnits;
    BaseUnitProfile[] _arenaOpponentsUnits;
    HeroProfile _areaOpponentsHero;

    public List<ItemProfile> items;
    public TowerProfile tower;
    public List<HeroProfile> heroes;
    public List<HeroInfo> calledHeroes;
    public UnitProfile[] units;
    public BossProfile[] bosses;
    public PetProfile[] pets;
    public BuildingProfile[] buildings;
    public PveLevelProfile[] PvElevels;
    public RaidLevelProfile[] Raidlevels;
    public ChestProfile[] chestProfiles;
    public MineProfile[] mines;
    public SeaBoostProfile[] seaBoosts;
    public ShipYardProfile shipYard;
    public TavernProfile tavern;
    public GameLogicProfile gameLogic;
    public SocialProfile socialProfile;
    public AchievesManager achievesManager;
    public ProfileSaver saver;
    public TimeSlot cooldownTimeSlot;
    public TimeSlot raidTimeSlot;
    public int winCount;
    public int totalGamesPlayed;

    public static Profile instance
    {
        get { return __instance; }
    }

    /// <summary>
    /// Creates a new Profile and runs its Init; each call replaces the previous instance, so
    /// handlers subscribed to the old one's events stop hearing from the current profile.
    /// </summary>
    public static void init()
    {
        __instance = new Profile();
        __instance.Init();
    }

    public bool isInitialized()
    {
        return initialized;
    }

    /// <summary>
    /// Army strength: each selected unit or boss adds its TotalPower times its count, and the
    /// selected hero adds its TotalPower once. For example, two units of power 10 with counts 3 and
    /// 2 and a hero of 25 give 30 + 20 + 25 = 75.
    /// </summary>
    public float TotalPower
    {
        get
        {
            float result = 0;

            BaseUnitProfile[] units = selectedUnits();
            foreach (BaseUnitProfile unit in units)
            {
                float power = unit.TotalPower;
                result += power * unit.count;
                Debug.LogFormat("unit {0}, power={1}, count={2}, total={3}", unit.Id, power, unit.count, power * unit.count);
            }

            if (currentSelectedHero != null)
            {
                float heroPower = currentSelectedHero.TotalPower;
                Debug.LogFormat("hero {0}, power={1}", currentSelectedHero.Id, heroPower);
                result += heroPower;
            }

            Debug.LogFormat("TOTAL POWER={0}", result);

            return result;
        }
    }

    public int townLevel
    {
        get { return GetResource(ResourceKind.TownLevel); }
    }

    public int experience
    {
        get { return GetResource(ResourceKind.Experience); }
        set { SetResource(ResourceKind.Experience, value); }
    }

    public int medals
    {
        get { return GetResource(ResourceKind.Medals); }
        set { SetResource(ResourceKind.Medals, value); }
    }

    public int gold
    {
        get { return GetResource(ResourceKind.Gold); }
        set { SetResource(ResourceKind.Gold, value); }
    }

    public int metal
    {
        get { return GetResource(ResourceKind.Metal); }
        set { SetResource(ResourceKind.Metal, value); }
    }

    public int blueTomes
    {
        get { return GetResource(ResourceKind.BlueTomes); }
        set { SetResource(ResourceKind.BlueTomes, value); }
    }

    public int redTomes
    {
        get { return GetResource(ResourceKind.RedTomes); }
        set { SetResource(ResourceKind.RedTomes, value); }
    }

    public int goldTomes
    {
        get { return GetResource(ResourceKind.GoldTomes); }
        set { SetResource(ResourceKind.GoldTomes, value); }
    }

    public int blueMasks
    {
        get { return GetResource(ResourceKind.BlueMasks); }
        set { SetResource(ResourceKind.BlueMasks, value); }
    }

    public int redMasks
    {
        get { return GetResource(ResourceKind.RedMasks); }
        set { SetResource(ResourceKind.RedMasks, value); }
    }

    public int goldMasks
    {
        get { return GetResource(ResourceKind.GoldMasks); }
        set { SetResource(ResourceKind.GoldMasks, value); }
    }

    public int blueGems
    {
        get { return GetResource(ResourceKind.BlueGems); }
        set { SetResource(ResourceKind.BlueGems, value); }
    }

    public int redGems
    {
        get { return GetResource(ResourceKind.RedGems); }
        set { SetResource(ResourceKind.RedGems, value); }
    }

    public int goldGems
    {
        get { return GetResource(ResourceKind.GoldGems); }
        set { SetResource(ResourceKind.GoldGems, value); }
    }

    public int teeth
    {
        get { return GetResource(ResourceKind.Teeth); }
        set { SetResource(ResourceKind.Teeth, value); }
    }

    public int doubloons
    {
        get { return GetResource(ResourceKind.Doubloons); }
        set { SetResource(ResourceKind.Doubloons, value); }
    }

    public int chests
    {
        get { return GetResource(ResourceKind.Chests); }
        set { SetResource(ResourceKind.Chests, value); }
    }

    public int chainLinks
    {
        get { return GetResource(ResourceKind.ChainLinks); }
        set { SetResource(ResourceKind.ChainLinks, value); }
    }

    public int runes
    {
        get { return GetResource(ResourceKind.Runes); }
        set { SetResource(ResourceKind.Runes, value); }
    }

    public int arenaTickets
    {
        get { return GetResource(ResourceKind.ArenaTickets); }
        set { SetResource(ResourceKind.ArenaTickets, value); }
    }

	public int seaTickets
	{
		get { return GetResource(ResourceKind.SeaTickets); }
		set { SetResource(ResourceKind.SeaTickets, value); }
	}

	public int rating
	{
		get { return GetResource(ResourceKind.Rating); }
		set { SetResource(ResourceKind.Rating, value); }
	}

	/// <summary>
	/// A missing kind reads as 0 instead of throwing, so callers can query kinds that were never
	/// stored.
	/// </summary>
	public int GetResource(ResourceKind kind)
    {
        if (resources.ContainsKey(kind))
            return resources[kind];
        else
            return 0;
    }

    /// <summary>
    /// Write path behind every resource property setter. Negative values clamp to 0, and an
    /// unchanged value returns before any saving or events. Otherwise the new value is stored,
    /// ProfileSaver.SaveResources runs, and OnResourcesChange gets the signed delta. Only gains
    /// trigger extra work: experience gains re-run CalcTownLevel and the achievement checks, and
    /// doubloon gains add achievement progress.
    /// </summary>
    public void SetResource(ResourceKind kind, int value)
    {
        if (value < 0)
            value = 0;
        if (!resources.ContainsKey(kind))
            resources.Add(kind, 0);
        if (resources[kind] != value)
        {
            int oldValue = resources[kind];
            resources[kind] = value;
            saver.SaveResources();

            // The delta is taken after clamping, so 5 gold minus a price of 8 stores 0 and reports
            // -5, not -8.
            int valueDelta = value - oldValue;

            if (OnResourcesChange != null)
                OnResourcesChange(this, kind, valueDelta);
            // Gains only: the experience decrease that CalcTownLevel writes when it spends
            // experience has a negative delta, so it does not re-enter CalcTownLevel from here;
            // CalcTownLevel recurses on its own instead.
            if (valueDelta > 0)
            {
                switch (kind)
                {
                    case ResourceKind.Experience:
                        {
                            CalcTownLevel();
                            achievesManager.CheckAchieves();
                            break;
                        }
                    case ResourceKind.Doubloons:
                        {
                            Debug.Log("CashDoubloons");
                            achievesManager.AddProgress(AchieveType.CashDoubloons, valueDelta);
                            break;
                        }
                }

                
            }
        }
    }

    /// <summary>
    /// Checks a single resource kind; a price equal to the balance counts as affordable.
    /// </summary>
    public bool isEnoughResourcesToPay(ResourceCount price)
    {
        return (GetResource(price.kind) >= price.count);
    }

    public void AddResource(ResourceKind kind, int value)
    {
        SetResource(kind, GetResource(kind) + value);
    }

    public void AddResource(ResourceCount res)
    {
        SetResource(res.kind, GetResource(res.kind) + res.count);
    }

    /// <summary>
    /// There is no affordability check here; SetResource clamps the result, so subtracting 8 from 5
    /// leaves 0 rather than -3.
    /// </summary>
    public void SubstractResource(ResourceCount res)
    {
        SetResource(res.kind, GetResource(res.kind) - res.count);
    }

    /// <summary>
    /// Each entry is routed by its kind. Kinds that ResourceChecker accepts as resources are added
    /// to balances, and kinds it classifies as units raise that unit's count. Anything else is only
    /// logged, and the loop carries on, so the rest of the list is still applied.
    /// </summary>
    public void AddRewards(List<RewardInfo.RewardResource> reward)
    {
        foreach (RewardInfo.RewardResource rr in reward)
        {
            Debug.Log("REWARD: " + rr);
            if (ResourceChecker.isValidResource((int)rr.resource.kind))
            {
                AddResource(rr.resource);
            }
            else
            {
                int resType = (int)rr.resource.kind;
                if (ResourceChecker.isUnit(resType))
                {
                    addUnit(resType, rr.resource.count);
                }
                else
                {
                    Debug.LogError("unknown reward type: " + resType);
                }
            }
        }
    }

    /// <summary>
    /// Used for unit rewards; an id with no matching UnitProfile is logged and the granted count is
    /// dropped.
    /// </summary>
    void addUnit(int id, int count)
    {
		UnitProfile unit = GetUnitById(id);
		if (unit != null) {
			unit.count += count;
		} else {
			Debug.LogError("unit profile not found: id="+id);
		}
    }

    /// <summary>
    /// Turns banked experience into town levels. Info.experience[n-1] is the cost of leaving level
    /// n, so the current level must be at least 1. Each step subtracts that cost, raises the level
    /// by one and recurses until the remainder is too small or the level reaches the table length.
    /// With costs 100, 250 and 400, level 1 and 380 experience: 280 at level 2, then 30 at level 3,
    /// where the cap stops it. fireEvent suppresses OnTownLevelChange for every step when false.
    /// </summary>
    public void CalcTownLevel(bool fireEvent = true)
    {
        int experience = GetResource(ResourceKind.Experience);
        int currentTownLevel = GetResource(ResourceKind.TownLevel);

        ExperienceInfo currentTownLevelInfo = Info.experience[currentTownLevel - 1];
        if (experience >= (int)(currentTownLevelInfo.experience) && currentTownLevel < Info.experience.Length)
        {
            // Two SetResource calls per level mean two saves and two OnResourcesChange events for
            // each level gained.
            SetResource(ResourceKind.Experience, experience - (int)(currentTownLevelInfo.experience));
            SetResource(ResourceKind.TownLevel, currentTownLevel + 1);
            if (fireEvent)
            {
                if (OnTownLevelChange != null)
                    OnTownLevelChange(this);
            }
            CalcTownLevel(fireEvent);
        }
    }

    /// <summary>
    /// The value only grows through this setter and is saved only when it grows; UpdateSeaDistance
    /// writes the field directly under neither rule.
    /// </summary>
    public int maxSeaDistance
    {
        get { return mMaxSeaDistance; }
        set
        {
            if (value > mMaxSeaDistance)
            {
                mMaxSeaDistance = value;
                saver.SaveSea();
            }
        }
    }

    /// <summary>
    /// The enemy army depends on the battle type, so changing it drops the cached army, any
    /// override included.
    /// </summary>
    public BattlefieldType GameType
    {
        get { return _gameType; }
        set
        {
            _gameType = value;
            resetEnemyUnitsCache();
        }
    }

    public int currentRaidMap
    {
        get;
        set;
    }

    public int currentRaidDificult
    {
        get;
        set;
    }

    public Reward currentLevelReward
    {
        get;
        set;
    }

    public int EpisodeID
    {
        get
        {
            return GetEpisodeID(_episode);
        }
    }

    /// <summary>
    /// Setting an episode moves CurrentLevelId to the first level whose mapId matches the new
    /// episode, searching PvE levels before raid levels. If none match, the current level stays,
    /// and OnEpisodeChange fires either way.
    /// </summary>
    public int Episode
    {
        get { return _episode; }
        set
        {
            _episode = value;
            LevelProfile[] levels = GetLevelAttachedToCurrentEpisode();
            if (levels.Length > 0)
            {
                CurrentLevelId = levels[0].basedata.id;
            }
            
            if (OnEpisodeChange != null)
            {
                OnEpisodeChange(this);
            }
        }
    }

    public int LastVisitedEpisode
    {
        get { return _lastVisitedEpisode; }
        set { _lastVisitedEpisode = value; }
    }

    public int CurrentLevelId
    {
        get { return _currentLevelId; }
        // Any level change drops the cached enemy army so that enemyUnits rebuilds it for the new
        // level.
        set { _currentLevelId = value; resetEnemyUnitsCache(); }
    }

    public LevelProfile currentLevel
    {
        get
        {
            return getLevel(GameType, CurrentLevelId);
        }
    }

    /// <summary>
    /// PvE, Zombie and Arena levels all come from PvElevels and Raid levels from Raidlevels; an
    /// unlisted type logs an error and, like an unknown id, yields null.
    /// </summary>
    public LevelProfile getLevel(BattlefieldType gameType, int levelId)
    {
        switch (gameType)
        {
            case BattlefieldType.Pve:
            case BattlefieldType.Zombie:
            case BattlefieldType.Arena:
                return Array.Find(PvElevels, (n) => n.basedata.id == levelId);
            case BattlefieldType.Raid:
                return Array.Find(Raidlevels, (n) => n.basedata.id == levelId);
            default:
                {
                    Debug.LogError("unknown GameType: " + GameType);
                    break;
                }
        }
        return null;
    }

    /// <summary>
    /// Returns the level after the current one in PvElevels order, wrapping to the first after the
    /// last. res stays 0 only when the current id is not a PvE level, and that case returns null.
    /// With three levels and the current one at index 2, res becomes 3 and wraps to 0.
    /// </summary>
    public LevelProfile nextLevel
    {
        get
        {
            int res = 0;
            for (int i = 0; i < PvElevels.Length; i++)
            {
                LevelProfile lev = PvElevels[i];
                if (lev.basedata.id == CurrentLevelId)
                {
                    res = i + 1;
                    break;
                }
            }

            if (res == 0)
                return null;

            if (res == PvElevels.Length)
                res = 0;
            return PvElevels[res];
        }
    }

    /// <summary>
    /// Walks PvElevels up to the first Unlocked level and returns the entry just before it. States
    /// Completed, Completed, Unlocked give index 1. If the first level is Unlocked the result is
    /// index 0, and with no Unlocked level it is the last entry.
    /// </summary>
    public LevelProfile actualLevel
    {
        get
        {
            int res = 0;
            for (int i = 0; i < PvElevels.Length; i++)
            {
                LevelProfile lev = PvElevels[i];
                if (lev.state == AdventureState.Unlocked)
                    break;
                res = i;
            }
            return PvElevels[res];
        }
    }

    public int actualEpisodeId
    {
        get { return actualLevel.basedata.mapId; }
    }

    public int actualEpisode
    {
        get { return GetEpisodeById(actualEpisodeId); }
    }

    public int GetRandomEpisodeIndex()
    {
        return UnityEngine.Random.Range(MIN_RAID_EPISODE, MAX_RAID_EPISODE);
    }

    public int GetRandomEpisodeID()
    {
        return GetEpisodeID(GetRandomEpisodeIndex());
    }

    /// <summary>
    /// Inverse of GetEpisodeID: integer division puts 20 consecutive ids in each episode, so ids
    /// 9040 to 9059 all give (40..59)/20 + 1 = 3.
    /// </summary>
    public int GetEpisodeById(int id)
    {
        return (id - 9000) / 20 + 1;
    }

    /// <summary>
    /// Episode 3 gives 2 * 20 + 9000 = 9040, the lowest id that GetEpisodeById maps back to 3.
    /// </summary>
    public int GetEpisodeID(int episode)
    {
        return (episode - 1) * 20 + 9000;
    }

    /// <summary>
    /// PvE levels come first, so searches over LevelCompilation find PvE matches before raid ones;
    /// both arrays must already be non-null when Init calls this.
    /// </summary>
    private LevelProfile[] CompileLevels()
    {
        List<LevelProfile> levels = new List<LevelProfile>();
        levels.AddRange(PvElevels);
        levels.AddRange(Raidlevels);
        return levels.ToArray();
    }

    public LevelProfile[] GetPveLevelByEpisode()
    {
        return Array.FindAll(PvElevels, (pve) => pve.basedata.mapId == EpisodeID);
    }
    /// <summary>
    /// Matches on EpisodeID, so the result follows the Episode field at call time and covers PvE
    /// and raid levels together; GetPveLevelByEpisode above does the same for PvE only.
    /// </summary>
    public LevelProfile[] GetLevelAttachedToCurrentEpisode()
    {
        return Array.FindAll(LevelCompilation, (LevelProfile n) => n.basedata.mapId == EpisodeID);
    }
    /// <summary>
    /// Takes an episode number and converts it with GetEpisodeID; Completed levels count along with
    /// Unlocked ones.
    /// </summary>
    public int GetCountOfUnlockedLevelsAttachedToEpisode(int _episode)
    {
        int _id = GetEpisodeID(_episode);
        return Array.FindAll(LevelCompilation, (n) => n.basedata.mapId == _id && (n.state == AdventureState.Unlocked || n.state == AdventureState.Completed)).Length;
    }

    public int GetCountOfCapturedLevelsAttachedToEpisode(int _episode)
    {
        int _id = GetEpisodeID(_episode);
        return Array.FindAll(LevelCompilation, (n) => n.basedata.mapId == _id && n.state == AdventureState.Captured).Length;
    }
    /// <summary>
    /// Marks the unit tied to this PvE level as available; if the level's UnitType matches no unit,
    /// nothing changes.
    /// </summary>
    public void UnlockUnitByLevel(PveLevelProfile profile)
    {
        UnitProfile unit = GetUnitById(profile.data.UnitType);
        if (unit != null)
        {
            unit.available = true;
        }
    }
    public PveLevelProfile[] GetPVELevelsByMapID(int MapID)
    {
        return Array.FindAll(PvElevels, (PveLevelProfile lvl) => lvl.basedata.mapId == MapID);
    }
    /// <summary>
    /// Unlike the two count methods above, the argument is compared with mapId unconverted, so
    /// callers pass a map id such as 9040 rather than an episode number.
    /// </summary>
    public LevelProfile[] GetLevelsAttachedToEpisode(int _episode)
    {
        return Array.FindAll(LevelCompilation, (LevelProfile n) => n.basedata.mapId == _episode);
    }

    public LevelProfile GetLevel(int id)
    {
        for (int i = 0; i < LevelCompilation.Length; i++)
            if (LevelCompilation[i].basedata.id == id)
                return LevelCompilation[i];
        return null;
    }

    /// <summary>
    /// Returns the entry after the matching id in LevelCompilation order, so the last PvE level is
    /// followed by the first raid level. If the id is last or absent, the first entry comes back.
    /// </summary>
    public LevelProfile GetNextLevel(int id)
    {
        bool found = false;
        for  (int i = 0; i < LevelCompilation.Length; i++)
        {
            if (!found)
            {
                if (LevelCompilation[i].basedata.id == id)
                    found = true;
            }
            else
            {
                return LevelCompilation[i];
            }
        }
        return LevelCompilation[0];   
    }

    /// <summary>
    /// Reads the current level's unit slots 1 to 5, as GetUnitId numbers them, and returns the
    /// player's own UnitProfile objects for those ids. Slots whose id matches no unit are skipped,
    /// so the result can hold fewer than five and later entries shift down.
    /// </summary>
    public UnitProfile[] unitAssignForThisLocation()
    {
        List<UnitProfile> units = new List<UnitProfile>();
        if (currentLevel != null)
        {
            for (int i = 0; i < 5; i++)
            {
                Debug.Log("level - "+currentLevel);
                Debug.Log("unit id - " + currentLevel.basedata.GetUnitId(i + 1));
                UnitProfile unit = GetUnitById(currentLevel.basedata.GetUnitId(i + 1));
                if (unit != null)
                {
                    units.Add(unit);
                }
            }
        }

        return units.ToArray();
    }

    /// <summary>
    /// Gathers selected regular units and bosses, ordered by the sum of their blue, green and
    /// purple costs. OrderBy is stable, so on equal cost, units stay ahead of bosses and both keep
    /// array order.
    /// </summary>
    public BaseUnitProfile[] selectedUnits()
    {
        List<BaseUnitProfile> usr = new List<BaseUnitProfile>();
        for (int i = 0; i < units.Length; i++)
        {
            if (units[i].selected)
            {
                usr.Add(units[i]);
            }
        }

        for (int i = 0; i < bosses.Length; i++)
        {
            if (bosses[i].selected)
            {
                usr.Add(bosses[i]);
            }
        }

        usr = usr.OrderBy(c => c.cost.blue + c.cost.green + c.cost.purple).ToList();
        return usr.ToArray();
    }

    /// <summary>
    /// Builds a replacement enemy army from every unit whose Race value equals the current Episode
    /// number. Each unit is passed through clone() and its count is raised by one. The override
    /// holds until GameType or CurrentLevelId changes.
    /// </summary>
    public void OverrideLocationUnits()
    {
        overrideUnits = GetUnitsByTavern(Episode);
        for (int i = 0; i < overrideUnits.Length; i++)
        {
            overrideUnits[i] = overrideUnits[i].clone();
            overrideUnits[i].count++;
        }
    }

    /// <summary>
    /// Returns the override army if one is set; otherwise the cached army, built on first use. The
    /// cached army is re-sorted by total cost on every call so it comes back cheapest first, while
    /// the override keeps its race-filter order.
    /// </summary>
    public BaseUnitProfile[] enemyUnits()
    {
        if (overrideUnits != null)
        {
            return overrideUnits;
        }

        if (_enemyUnits == null)
        {
            detectEnemyUnitsForCurrentLevelAndGameType();
        }

        if (_enemyUnits != null)
        {
            _enemyUnits = _enemyUnits.OrderBy(c => c.cost.blue + c.cost.green + c.cost.purple).ToArray();
        }

        return _enemyUnits;
    }

    public void setAreaOpponentsUnits(BaseUnitProfile[] units)
    {
        _arenaOpponentsUnits = units;
    }

    public void setAreaOpponentsHero(HeroProfile hero)
    {
        _areaOpponentsHero = hero;
    }

    public HeroProfile getAreaOpponentsHero()
    {
        return _areaOpponentsHero;
    }

    /// <summary>
    /// Clearing overrideUnits here means that any later change of level or game type discards an
    /// army built by OverrideLocationUnits.
    /// </summary>
    void resetEnemyUnitsCache()
    {
        _enemyUnits = null;
        overrideUnits = null;
    }

    /// <summary>
    /// Fills _enemyUnits for the current GameType. Raid and Zombie read a power budget, tPower,
    /// from the level data, clone the location's units and pass them, with the average army level
    /// and that budget, to RaidQuantityCalculator.GetUnitsQuantity. PvE copies each slot's count
    /// and level straight from the level data, and Arena uses what setAreaOpponentsUnits stored.
    /// After the switch, only entries with a positive count are kept.
    /// </summary>
    void detectEnemyUnitsForCurrentLevelAndGameType()
    {
        switch (GameType)
        {
            case BattlefieldType.Raid:
            case BattlefieldType.Zombie:
                Debug.LogFormat("levelType={0}, mapId={1}, levelId={2}", currentLevel.GetType(), currentLevel.basedata.mapId, currentLevel.basedata.id);
                float maxPower = 0;
                if (GameType == BattlefieldType.Raid)
                {
                    maxPower = ((RaidLevelInfo)currentLevel.basedata).tPower;
                } else 
                {
                    // A Zombie battle takes its budget only from a PvE level that CanBeCaptured;
                    // any other level logs an error and keeps a budget of 0.
                    if (currentLevel is PveLevelProfile && (currentLevel as PveLevelProfile).CanBeCaptured)
                    {
                        Debug.Log(currentLevel.basedata.GetType());
                        maxPower = ((ZombieLevelInfo)currentLevel.basedata).tPower;
                    } else {
                        Debug.LogError("Unknown level type");
                    }
                }


                _enemyUnits = getSafeLocationUnits();

                int armyLevel = detectAverageArmyLevel();                
                RaidQuantityCalculator calc = new RaidQuantityCalculator();
                calc.GetUnitsQuantity(_enemyUnits, armyLevel, maxPower);
                break;

            case BattlefieldType.Pve:
                PvELevelInfo pveCurrentLevel = (PvELevelInfo)currentLevel.basedata;
                _enemyUnits = getSafeLocationUnits();
                for (int i = 0; i < _enemyUnits.Length; i++)
                {
                    // Slots in the level data are numbered from 1, so array index i reads slot i +
                    // 1.
                    _enemyUnits[i].count = pveCurrentLevel.GetUnitQuantity(i + 1);
                    _enemyUnits[i].Level = pveCurrentLevel.GetUnitLevel(i + 1);
                }

                break;

            case BattlefieldType.Arena:
                _enemyUnits = _arenaOpponentsUnits;
                break;

            default:
                Debug.LogError("GameType not supported: " + GameType);
                break;
        }

        // This filter runs for every battle type, Arena opponents included, so zero-count entries
        // never reach the caller.
        _enemyUnits = Array.FindAll(_enemyUnits, x => x.count > 0);
    }

    /// <summary>
    /// Averages the Level of the selected units and bosses plus the selected hero, rounds half up
    /// and sets a floor of 10. Levels 12 and 13 give 12.5, rounded to 13. Levels 3, 4 and 5 with a
    /// hero at 8 give 5, which is raised to 10. The StringBuilder only builds the log line.
    /// </summary>
    int detectAverageArmyLevel()
    {
        StringBuilder s = new StringBuilder(128);
        s.Append("AVERAGE ARMY LEVEL: [");
        
        int armyLevel = 0;
        BaseUnitProfile[] units = selectedUnits();
        int memberCount = units.Length;
        for (int i = 0; i < memberCount; i++)
        {
            armyLevel += units[i].Level;
            s.AppendFormat("UNIT(id={0}, level={1}), ", units[i].Id, units[i].Level);
        }

        if (currentSelectedHero != null)
        {
            memberCount++;
            armyLevel += currentSelectedHero.Level;
            s.AppendFormat("HERO(id={0}, level={1}), ", currentSelectedHero.Id, currentSelectedHero.Level);
        }

        float averageLevel = (float)armyLevel / (float)memberCount;
        int resultLevel = Mathf.Max(10, (int)(0.5f + averageLevel));

        s.AppendFormat("] / {0} = {1}, RESULT = {2}", memberCount, averageLevel, resultLevel); 
        Debug.Log(s.ToString());

        return resultLevel;
    }

    /// <summary>
    /// Passes each of the location's unit profiles through clone() before the enemy army code
    /// writes count and Level onto the results.
    /// </summary>
    UnitProfile[] getSafeLocationUnits()
    {
        UnitProfile[] baseUnits = Profile.instance.unitAssignForThisLocation();
        UnitProfile[] safeUnits = new UnitProfile[baseUnits.Length];
        for (int i = 0; i < baseUnits.Length; i++)
        {
            safeUnits[i] = baseUnits[i].clone();
        }                
        return safeUnits;
    }

    /// <summary>
    /// Compares the numeric value of each unit's Race with the argument, so the tavern id is used
    /// as a race number.
    /// </summary>
    public UnitProfile[] GetUnitsByTavern(int TavernID)
    {
        return  Array.FindAll(units, (UnitProfile n) => (int)n.Race == TavernID);
    }

    /// <summary>
    /// Returns the first hero with selected set, or null; every read does a linear search of the
    /// hero list.
    /// </summary>
    public HeroProfile currentSelectedHero
    {
        get
        {
            return heroes.Find(h => h.selected);
        }
    }

    /// <summary>
    /// Order matters. The achievement manager and timer slots are set up first, then the saver is
    /// created and initialized, and the combined level list is compiled. Only then is saved data
    /// loaded. When Load reports that nothing was loaded, InitialResourcesMaker seeds a new
    /// profile.
    /// </summary>
    private void Init()
    {
        achievesManager = new AchievesManager();
        InitCooldownTime();
        InitDailyRewardTimer();
        saver = new ProfileSaver(this);
        saver.Init();

        LevelCompilation = CompileLevels();

        bool loaded = saver.Load();
        initialized = true;

        if (!loaded)
        {
            InitialResourcesMaker.makeResources(this);
        }
    }

    /// <summary>
    /// Only relays the change as OnSeaBoostChange; the boost argument is not used.
    /// </summary>
    public void SeaBoostChange(SeaBoostProfile seaBoost)
    {
        if (OnSeaBoostChange != null)
            OnSeaBoostChange(this);
    }

    /// <summary>
    /// Wraps the info in a new HeroProfile, subscribes the saver to its changes, re-sorts the list,
    /// saves and notifies. It then records invite progress by the hero's rarity.
    /// </summary>
    public HeroProfile AddHero(HeroInfo info)
    {
        HeroProfile hero = new HeroProfile(info);
        hero.OnChange += saver.OnHeroChange;
        heroes.Add(hero);
        SortHeroesByPower();
        saver.SaveHeroes();

        if (OnHeroesCountChange != null)
            OnHeroesCountChange(this);

        achievesManager.AddProgressByRarity(AchieveType.InviteHeroes, hero.info.rarity);
        return hero;
    }

    /// <summary>
    /// Releases each equipped piece by clearing its isUsed flag and zeroing the slot id before the
    /// hero is dropped. The saver is unsubscribed so that the removed hero's changes no longer
    /// trigger saves.
    /// </summary>
    public void RemoveHero(HeroProfile hero)
    {
        if (hero.armorItemId > 0)
        {
            hero.armorItem.isUsed = false;
            hero.armorItemId = 0;
        }
        if (hero.helmetItemId > 0)
        {
            hero.helmetItem.isUsed = false;
            hero.helmetItemId = 0;
        }
        if (hero.weaponItemId > 0)
        {
            hero.weaponItem.isUsed = false;
            hero.weaponItemId = 0;
        }
        hero.OnChange -= saver.OnHeroChange;
        heroes.Remove(hero);
        saver.SaveHeroes();
        if (OnHeroesCountChange != null)
            OnHeroesCountChange(this);
    }

    /// <summary>
    /// Assigns a new list ordered by descending TotalPower, so any reference to the previous heroes
    /// list held elsewhere stops seeing later additions.
    /// </summary>
    public void SortHeroesByPower()
    {
        heroes = heroes.OrderByDescending(c => c.TotalPower).ToList();
    }

    /// <summary>
    /// True only in PvE, and only when Info's level data for CurrentLevelId has a positive bossId.
    /// </summary>
    public bool isBossCurrentLocation
    {
        get
        {
            return GameType == BattlefieldType.Pve && Info.GetLevelData(CurrentLevelId).bossId > 0;
        }
    }

    public bool isAnyHeroSeleced
    {
        get
        {
            return !(currentSelectedHero == null);
        }
    }

    public bool IsHeroAdded(HeroInfo info)
    {
        foreach (HeroProfile hero in heroes)
        {
            if (hero.info == info)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Duplicates are allowed here, and RemoveCalledHero removes only the first occurrence.
    /// </summary>
    public void AddCalledHero(HeroInfo info)
    {
        calledHeroes.Add(info);

        if (OnCalledHeroesCountChange != null)
            OnCalledHeroesCountChange(this);
    }

    public void RemoveCalledHero(HeroInfo info)
    {
        if (calledHeroes.Contains(info))
        {
            calledHeroes.Remove(info);

            if (OnCalledHeroesCountChange != null)
                OnCalledHeroesCountChange(this);
        }
    }

    /// <summary>
    /// Packs three values into one id by decimal position: heroKind 2, PartKind 3 and defId 15 give
    /// 20000 + 3000 + 15 = 23015. Ids stay distinct only while defId is below 1000 and PartKind
    /// below 10.
    /// </summary>
    public int GetPartId(HeroKind heroKind, HeroItemKind PartKind, int defId)
    {
        return (int)heroKind * 10000 + (int)PartKind*1000 + defId;
    }

    /// <summary>
    /// The event is raised only when something was actually cleared.
    /// </summary>
    public void ClearCalledHeroes()
    {
        if (calledHeroes.Count > 0)
        {
            calledHeroes.Clear();

            if (OnCalledHeroesCountChange != null)
                OnCalledHeroesCountChange(this);
        }
    }

    /// <summary>
    /// Follows AddHero's pattern without sorting: subscribe the saver, save, notify, then record
    /// item progress by rarity.
    /// </summary>
    public ItemProfile AddItem(ItemInfo info)
    {
        ItemProfile item = new ItemProfile(info);
        item.OnChange += saver.OnItemChange;
        items.Add(item);
        saver.SaveItems();

        if (OnItemsCountChange != null)
            OnItemsCountChange(this);

        achievesManager.AddProgressByRarity(AchieveType.GetItems, item.info.rarity);


        return item;
    }

    public void addEnemyHeroItem(ItemProfile item) {
		enemyHeroItems.Add (item);
	}

	public void clearEnemyHeroItems() {
		enemyHeroItems.Clear ();
	}

	/// <summary>
	/// isEnemyHero switches the search to the opposing hero's items; the first item with a matching
	/// instanceId is returned, or null.
	/// </summary>
	public ItemProfile GetItemById(int id, bool isEnemyHero = false)
	{
		return (isEnemyHero ? enemyHeroItems : items).Find (x => x.instanceId == id);
	}

    /// <summary>
    /// PvE level ids are checked before building ids from Info, so if both share an id, the level's
    /// unit is returned.
    /// </summary>
    public UnitProfile GetUnitByBuildingId(int id)
    {
        for (int i = 0; i < PvElevels.Length; i++)
        {
            if (PvElevels[i].data.id == id)
            {
                return GetUnitById(PvElevels[i].data.UnitType);
            }
        }
        for (int i = 0; i < Info.buildings.Length; i++)
        {
            if (Info.buildings[i].id == id)
            {
                return GetUnitById(Info.buildings[i].UnitId);
            }
        }
        return null;
    }

    /// <summary>
    /// Tries units, bosses, heroes and pets in that order and returns the first match, so an id
    /// shared across kinds resolves to the earliest of these.
    /// </summary>
    public BaseUnitProfile GetBaseUnitById(int id)
    {
        BaseUnitProfile unit = GetUnitById(id);
        if (unit == null)
            unit = GetBossById(id);
        if (unit == null)
            unit = GetHeroById(id);
        if (unit == null)
            unit = GetPetById(id);
        return unit;
    }

    public PetProfile GetPetByRace(RaceKind race)
    {
        return Array.Find(pets, p => p.Race == race);
    }

    public PetProfile GetPetById(int id)
    {
        return Array.Find(pets, p => p.Id == id);
    }

    public UnitProfile GetUnitById(int id)
    {
        return Array.Find(units, (UnitProfile n) => n.Id == id);
    }

	public HeroProfile GetHeroById(int id)
    {
        return heroes.Find(x => x.Id == id);
    }

    public UnitProfile[] AvialableUnits()
    {
        return Array.FindAll(units, (UnitProfile un) => un.available);
    }
    /// <summary>
    /// The first pass only logs availability for every unit of the race; the returned array holds
    /// just the available ones.
    /// </summary>
    public UnitProfile[] AvialableUnitsInRace(RaceKind race)
    {
        UnitProfile[] units2 = Array.FindAll(units, (UnitProfile un) => (un.Race == race));
        foreach (UnitProfile unit in units2)
        {
            Debug.LogFormat("Race:{0}, unit({1}) avilable - {2}", race, unit.Id, unit.available);
        }
        return Array.FindAll(units, (UnitProfile un) => (un.Race == race && un.available));
    }

    public MineProfile GetMineById(int levelId)
    {
        return Array.Find(mines, x => x.levelId == levelId);
    }

    public SeaBoostProfile GetSeaBoostById(int id)
    {
        foreach (SeaBoostProfile boost in seaBoosts)
            if (boost.info.id == id)
            {
                return boost;
            }

        return null;
    }

    public SeaBoostProfile[] GetActiveSeaBoosts()
    {
        return Array.FindAll(seaBoosts, n => n.busy);
    }

    /// <summary>
    /// True when any boost of the given kind is busy.
    /// </summary>
    public bool IsBoostActive(SeaBoostKind kind)
    {
        return !(Array.Find(seaBoosts, n => n.busy && n.kind == kind) == null);
    }
	
	public void OnLevelStateChange(LevelProfile level)
    {
        FireChange();
    }

   /// <summary>
   /// Debug text for the current level and, in levelsInfo below, for every PvE and raid level.
   /// </summary>
   public string currentLevelInfo
    {
        get { return string.Format("Adventure:({0}), state - {1}, ID - {2}", currentLevel, currentLevel.state, currentLevel.basedata.id); }
    }
    public string levelsInfo
    {
        get
        {
            string info = string.Empty;
            for (int i = 0; i < PvElevels.Length; i++)
            {
                info += string.Format("Adventure:({0}), state - {1}, ID - {2}, haunt id - {3}", PvElevels[i], PvElevels[i].state, PvElevels[i].data.id, PvElevels[i].data.UnitType) + "\n";
            }
            for (int i = 0; i < Raidlevels.Length; i++)
            {
                info += string.Format("RaidMode:({0}), state - {1}, ID - {2}, unitsPower - {3}", Raidlevels[i], Raidlevels[i].state, Raidlevels[i].data.id, Raidlevels[i].data.tPower) + "\n";
            }
            return info;
        }
    }

    /// <summary>
    /// A level whose id leaves remainder 1 when divided by 20 is Unlocked and all others are
    /// Locked: 9041 % 20 = 1 gives Unlocked, 9042 gives Locked.
    /// </summary>
    public void ResetRaidLevels()
    {
        for (int i = 0; i < Raidlevels.Length; i++)
        {
            RaidLevelProfile level = Raidlevels[i];
            if (level.data.id % 20 == 1)
            {
                level.InitState(AdventureState.Unlocked);
            }
            else
            {
                level.InitState(AdventureState.Locked);
            }
        }
    }

    private void FireChange()
    {

    }

	/// <summary>
	/// Sets the distance as given, lower values included, and does not save.
	/// </summary>
	public void UpdateSeaDistance(int distance)
	{
		mMaxSeaDistance = distance;
	}

	/// <summary>
	/// Finds the PvE level first, then the boss whose Id equals that level's bossId; Array.Find
	/// runs before the loop advances, so the lambda reads the current i. The result is null when
	/// either lookup fails.
	/// </summary>
	public BossProfile GetBossByLevelId(int levelId)
	{
		for (int i = 0; i < PvElevels.Length; i++)
		{
			if(PvElevels[i].data.id == levelId)
			{
				return Array.Find(bosses, (BossProfile n) => n.Id == PvElevels[i].data.bossId);
			}
		}
		
		return null;
	}

    public BossProfile GetBossById(int id)
    {
        foreach (BossProfile boss in bosses)
        {
            if (boss.Data.Id == id)
                return boss;
        }
        return null;
    }

    public BuildingProfile GetBuildingById(int id)
    {
        return Array.Find(buildings, (BuildingProfile n) => n.data.id == id);
    }

    public LevelProfile GetLevelById(int levelId)
    {
        foreach (PveLevelProfile l in PvElevels)
            if (l.data.id == levelId)
                return l;
        return null;
    }


    public LevelProfile GetRaidLevelById(int levelId)
    {
        foreach (RaidLevelProfile l in Raidlevels)
            if (l.data.id == levelId)
                return l;
        return null;
    }

    public ChestProfile GetChestProfileById(int id)
    {
        return Array.Find(chestProfiles, (ChestProfile n) => n.info.id == id);
    }

    public ChestProfile GetChestByRewardId(int id)
    {
        return Array.Find(chestProfiles, (ChestProfile ch) => ch.info.rewardId == id);
    }

    public string cooldownTimeSlotId
    {
        get
        {
            return "Profile.cooldown";
        }
    }

    /// <summary>
    /// Upgrades are allowed when no cooldown slot exists or the existing one reports cooldownOn as
    /// false.
    /// </summary>
    public bool canUpgradeItem
    {
        get
        {
            return ((cooldownTimeSlot == null) || (!cooldownTimeSlot.cooldownOn));
        }
    }

    /// <summary>
    /// Re-attaches to a cooldown slot that TimeManager still holds, so that its completion or
    /// cancellation clears cooldownTimeSlot. If TimeManager does not exist yet, no slot is picked
    /// up.
    /// </summary>
    private void InitCooldownTime()
    {
        if (TimeManager.instance != null)
        {
            cooldownTimeSlot = TimeManager.instance.GetSlot(cooldownTimeSlotId);
            if (cooldownTimeSlot != null)
            {
                cooldownTimeSlot.OnComplete += OnCooldownTimeSlotComplete;
                cooldownTimeSlot.OnCancel += OnCooldownTimeSlotCancel;
            }
        }
    }

    /// <summary>
    /// The first call creates the slot from Info's delta, on and off times. Later calls while the
    /// slot exists extend its duration by the delta, so repeated upgrades stack cooldown. Once the
    /// slot completes or is cancelled, the handlers null the field and the next call starts a new
    /// slot.
    /// </summary>
    public void AddCooldownTime()
    {
        if (cooldownTimeSlot == null)
        {
            cooldownTimeSlot = TimeManager.instance.AddSlot(cooldownTimeSlotId, (int)Info.cooldownTimeDelta,
                                (int)Info.cooldownTimeOn, (int)Info.cooldownTimeOff);
            cooldownTimeSlot.OnComplete += OnCooldownTimeSlotComplete;
            cooldownTimeSlot.OnCancel += OnCooldownTimeSlotCancel;
        }
        else
        {
            cooldownTimeSlot.duration += (int)Info.cooldownTimeDelta;
        }
    }

    /// <summary>
    /// Unsubscribes before dropping the reference, so the ended slot no longer calls back into this
    /// profile.
    /// </summary>
    private void DeleteCooldownTimeSlot()
    {
        if (cooldownTimeSlot != null)
        {
            cooldownTimeSlot.OnComplete -= OnCooldownTimeSlotComplete;
            cooldownTimeSlot.OnCancel -= OnCooldownTimeSlotCancel;
            cooldownTimeSlot = null;
        }
    }

    private void OnCooldownTimeSlotComplete(TimeSlot slot)
    {
        DeleteCooldownTimeSlot();
    }

    private void OnCooldownTimeSlotCancel(TimeSlot slot)
    {
        DeleteCooldownTimeSlot();
    }

    public string raidTimeSlotId
    {
        get
        {
            return "Profile.raid";
        }
    }


    /// <summary>
    /// Replaces any running raid timer. An existing slot, whether held here or found in
    /// TimeManager, is cancelled first. Then a new slot lasting Info.raidTime is added with fresh
    /// handlers. Cancelling can already null raidTimeSlot through OnRaidTimeSlotCancel before the
    /// field is overwritten.
    /// </summary>
    public void StartRaidTimer()
    {
        if (raidTimeSlot == null)
        {
            raidTimeSlot = TimeManager.instance.GetSlot(raidTimeSlotId);
        }
        if (raidTimeSlot != null)
        {
            raidTimeSlot.Cancel();
        }

        raidTimeSlot = TimeManager.instance.AddSlot(raidTimeSlotId, (int)Info.raidTime);
        raidTimeSlot.OnComplete += OnRaidTimeSlotComplete;
        raidTimeSlot.OnCancel += OnRaidTimeSlotCancel;
    }

	private void DeleteRaidTimeSlot()
	{
        if (raidTimeSlot != null)
        {
            raidTimeSlot.OnComplete -= OnRaidTimeSlotComplete;
            raidTimeSlot.OnCancel -= OnRaidTimeSlotCancel;
            raidTimeSlot = null;
        }
	}

    private void OnRaidTimeSlotComplete(TimeSlot slot)
    {
        DeleteRaidTimeSlot();
    }

    private void OnRaidTimeSlotCancel(TimeSlot slot)
    {
        DeleteRaidTimeSlot();
    }

    /// <summary>
    /// Counts every finished game, and wins separately, then saves both through the saver.
    /// </summary>
    public void updateGameStats(bool win)
    {
        totalGamesPlayed++;
        if (win)
			winCount++;
		
		saver.saveGameStats();
    }

    /// <summary>
    /// Position in the daily reward sequence; TakeDailyReward treats a negative value as a restart
    /// at 0 without granting anything.
    /// </summary>
    private int mDailyRewardIndex;

    public int dailyRewardIndex
    {
        get { return mDailyRewardIndex; }
        set { mDailyRewardIndex = value; }
    }

    /// <summary>
    /// The reward that the next TakeDailyReward grants, chosen in advance by SelectDailyReward.
    /// </summary>
    private ResourceCount mDailyReward;

    public ResourceCount dailyReward
    {
        get { return mDailyReward; }
        set { mDailyReward = value; }
    }

    // daily rewards

    public string dailyRewardsTimeSlotId
    {
        get
        {
            return "Profile.dailyRewards";
        }
    }

    private void InitDailyRewardTimer()
    {
        if (TimeManager.instance != null)
        {
            dailyRewardsTimeSlot = TimeManager.instance.GetSlot(dailyRewardsTimeSlotId);
            if (dailyRewardsTimeSlot != null)
            {
                dailyRewardsTimeSlot.OnComplete += OnDailyRewardsTimeSlotComplete;
                dailyRewardsTimeSlot.OnCancel += OnDailyRewardsTimeSlotCancel;
            }
        }
    }

    /// <summary>
    /// A reward can be taken whenever no daily reward slot is running; the slot is cleared by its
    /// complete and cancel handlers or by ResetDailyReward.
    /// </summary>
    public bool canTakeDailyReward
    {
        get { return dailyRewardsTimeSlot == null; }
    }

    /// <summary>
    /// TakeDailyReward gives a slot the full 24-hour period when the index reaches 10; this
    /// property checks a running slot for that duration.
    /// </summary>
    public bool isTakenAllDailyRewards
    {
        get { return (dailyRewardsTimeSlot != null) && dailyRewardsTimeSlot.duration == dailyRewardsPeriod; }
    }

    public TimeSlot dailyRewardsTimeSlot;

    /// <summary>
    /// 24 * 60 * 60 = 86400 seconds.
    /// </summary>
    private int dailyRewardsPeriod
    {
        get { return 24 * 60 * 60; }
    }

    /// <summary>
    /// Drops the current slot reference without cancelling it in TimeManager, restarts the sequence
    /// at 0 and picks a new reward without saving, then notifies listeners.
    /// </summary>
    public void ResetDailyReward()
    {
        DeleteDailyRewardsTimeSlot();

        mDailyRewardIndex = 0;
        SelectDailyReward(false);

        if (OnDailyRewardTimerChange != null)
            OnDailyRewardTimerChange(this);
    }

    /// <summary>
    /// Grants the pending reward and starts the wait before the next one. The wait is
    /// Info.dailyRewardStartTime plus the index times Info.dailyRewardDeltaTime, rounded. With 60
    /// and 30, taking the reward at index 2 moves the index to 3 and waits 60 + 90 = 150 seconds.
    /// When the index reaches 10 it wraps to 0 and the wait becomes a full day. A new reward is
    /// then selected and saved before the slot is created.
    /// </summary>
    public void TakeDailyReward()
    {
        if (!canTakeDailyReward)
            return;

        if (mDailyRewardIndex >= 0)
        {
            AddResource(mDailyReward);
            mDailyRewardIndex++;
        }
        else
        {
            mDailyRewardIndex = 0;
        }

        int seconds = 0;
        if (mDailyRewardIndex < 10)
            seconds = (int)Mathf.Round(Info.dailyRewardStartTime + mDailyRewardIndex * Info.dailyRewardDeltaTime);
        else
        {
            mDailyRewardIndex = 0;
            seconds = dailyRewardsPeriod;
        }

        SelectDailyReward();

        // The handlers attached here null dailyRewardsTimeSlot when the slot completes or is
        // cancelled, which is what makes canTakeDailyReward true again.
        dailyRewardsTimeSlot = TimeManager.instance.AddSlot(dailyRewardsTimeSlotId, seconds, true);
        dailyRewardsTimeSlot.OnComplete += OnDailyRewardsTimeSlotComplete;
        dailyRewardsTimeSlot.OnCancel += OnDailyRewardsTimeSlotCancel;

        if (OnDailyRewardTimerChange != null)
            OnDailyRewardTimerChange(this);
    }

    /// <summary>
    /// Weighted random pick. probabilities holds running totals, so chances 1, 3 and 6 become 1, 4
    /// and 10. A draw of 5.2 from [0, 10] lands in the third bucket, the first total greater than
    /// it. Only the first resource of the chosen RewardInfo is kept. If the draw equals the full
    /// total, which the float form of Random.Range allows, no bucket matches and the previous
    /// reward stays.
    /// </summary>
    public void SelectDailyReward(bool save = true)
    {
        // calculate the sum of all probabilities
        float fullProbability = 0.0f;
        float[] probabilities = new float[Info.dailyRewards.Length];

        for (int i = 0; i < Info.dailyRewards.Length; i++)
        {
            fullProbability = fullProbability + Info.dailyRewards[i].chance;

            probabilities[i] = fullProbability;
        }

        // select the random reward
        float random = UnityEngine.Random.Range(0f, fullProbability);

        for (int i = 0; i < probabilities.Length; i++)
        {
            if (probabilities[i] > random)
            {
                RewardInfo reward = Info.GetRewardById(Info.dailyRewards[i].rewardId);
                mDailyReward = reward.resources[0].resource;
                break;
            }
        }
        
        if (save)
        {
            saver.SaveDailyRewards();
        }
    }

    private void DeleteDailyRewardsTimeSlot()
    {
        if (dailyRewardsTimeSlot != null)
        {
            dailyRewardsTimeSlot.OnComplete -= OnDailyRewardsTimeSlotComplete;
            dailyRewardsTimeSlot.OnCancel -= OnDailyRewardsTimeSlotCancel;
            dailyRewardsTimeSlot = null;
        }
    }

    private void OnDailyRewardsTimeSlotComplete(TimeSlot slot)
    {
        DeleteDailyRewardsTimeSlot();
    }

    private void OnDailyRewardsTimeSlotCancel(TimeSlot slot)
    {
        DeleteDailyRewardsTimeSlot();
    }

    /// <summary>
    /// Raises every profile event once so listeners can refresh after a bulk change, announcing
    /// resources with ResourceKind.None and a zero delta. It is the only place in this class that
    /// raises OnExperienceChange.
    /// </summary>
    public void FireUpdates()
    {
        if (OnTownLevelChange != null)
            OnTownLevelChange(this);

        if (OnExperienceChange != null)
            OnExperienceChange(this);

        if (OnResourcesChange != null)
            OnResourcesChange(this, ResourceKind.None, 0);

        if (OnItemsCountChange != null)
            OnItemsCountChange(this);

        if (OnHeroesCountChange != null)
            OnHeroesCountChange(this);

        if (OnCalledHeroesCountChange != null)
            OnCalledHeroesCountChange(this);

        if (OnSeaBoostChange != null)
            OnSeaBoostChange(this);

        if (OnDailyRewardTimerChange != null)
            OnDailyRewardTimerChange(this);
    }
}

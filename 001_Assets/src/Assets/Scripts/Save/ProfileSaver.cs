using UnityEngine;
using System;
using System.Collections.Generic;

public class ProfileSaver {
	/// <summary>
	/// Each PlayerPrefs key is built as PROFILE_KEY + "." + one of the section names below, so
	/// resources live under "Profile.resources" and levels under "Profile.levels". Each section is
	/// stored as one JSON string.
	/// </summary>
	private const string PROFILE_KEY = "Profile";
	private const string RESOURCES_KEY = "resources";
	private const string ITEMS_KEY = "items";
	private const string HEROES_KEY = "heroes";
	private const string UNITS_KEY = "units";
	private const string BOSSES_KEY = "bosses";
	private const string PETS_KEY = "pets";
	private const string LEVELS_KEY = "levels";
	private const string BUILDINGS_KEY = "buildings";
	private const string SEA_KEY = "sea";
	private const string SEA_TICKETS_KEY = "seaTickets";
	private const string GAME_LOGIC_KEY = "gameLogic";
	private const string ACHIEVES_KEY = "achieves";
	private const string DAILY_REWARDS_KEY = "dailyRewards";
	private const string SOCIAL_KEY = "social";
	private const string GAME_STATS_KEY = "gameStats";

	/// <summary>
	/// The live profile that this saver fills on load and serializes on change. Init replaces its
	/// collections, so any reference taken to an old array or list goes stale after Init or Reset.
	/// </summary>
	public Profile profile;
	
	/// <summary>
	/// When true, each load and save step writes a trace line through Debug.Log. It has no effect
	/// on what is read or written.
	/// </summary>
	private bool isDebugSave;

	/// <summary>
	/// Every Save method returns early until Load has finished, and so does ChangeUnitAvailability.
	/// If the JSON updates in Load raise change events, this flag stops those handlers from
	/// overwriting stored keys with a half-restored profile.
	/// </summary>
	private bool loaded = false;

	public ProfileSaver(Profile profile) {
		this.profile = profile;
	}

	/// <summary>
	/// Builds a default profile from the static Info tables and wires each new object's change
	/// event to the matching save handler. Load expects this to have run first, because it writes
	/// into the dictionary, lists and arrays created here and looks entries up by id in them.
	/// </summary>
	public void Init() {
		if (isDebugSave) {
			Debug.Log("Init profile");
		}
		
		profile.resources = new Dictionary<ResourceKind, int>();
		// Handlers are detached from the previous objects before they are replaced. Otherwise the
		// old objects would keep triggering saves of the new state, and a repeated Init would
		// stack duplicate subscriptions.
		if (profile.items != null) {
			foreach (ItemProfile item in profile.items) {
				item.OnChange -= OnItemChange;
			}
		}
		profile.items = new List<ItemProfile>();

        if (profile.tower != null)
        {
            profile.tower.OnChange -= OnTowerChange;
        }
        profile.tower = new TowerProfile();
        profile.tower.OnChange += OnTowerChange;

        if (profile.heroes != null) {
			foreach (HeroProfile hero in profile.heroes) {
				hero.OnChange -= OnHeroChange;
			}
		}
		profile.heroes = new List<HeroProfile>();
        profile.calledHeroes = new List<HeroInfo>();
		
		if (profile.units != null) {
			foreach (UnitProfile unit in profile.units) {
				unit.OnChange -= OnUnitChange;
			}
		}
		// Units, bosses, pets, levels, buildings, sea boosts, achievements and chests get one
		// profile per Info entry, in Info order. Load later updates these entries by id and never
		// adds new ones.
		profile.units = new UnitProfile[Info.units.Length];
		for (int i = 0; i < Info.units.Length; i++) {
			var unit = new UnitProfile(Info.units[i]);
			unit.OnChange += OnUnitChange;
			
			profile.units[i] = unit;
		}
		
		if (profile.bosses != null) {
			foreach (BossProfile boss in profile.bosses) {
				boss.OnChange -= OnBossChange;
			}
		}
		profile.bosses = new BossProfile[Info.bosses.Length];
		for (int i = 0; i < Info.bosses.Length; i++) {
			var boss = new BossProfile(Info.bosses[i]);
			boss.OnChange += OnBossChange;
			
			profile.bosses[i] = boss;
		}
		
		if (profile.pets != null) {
			foreach (PetProfile pet in profile.pets) {
				pet.OnChange -= OnPetChange;
			}
		}
		profile.pets = new PetProfile[Info.pets.Length];
		for (int i = 0; i < Info.pets.Length; i++) {
			var pet = new PetProfile(Info.pets[i]);
			pet.OnChange += OnPetChange;

			profile.pets[i] = pet;
		}

		if (profile.PvElevels != null) {
			foreach (var level in profile.PvElevels) {
				level.OnChange -= OnLevelChange;
				level.OnStateChange -= profile.OnLevelStateChange;
			}
		}
		profile.PvElevels = new PveLevelProfile[Info.levels.Length];
		for (int i = 0; i < Info.levels.Length; i++) {
			var levelInfo = Info.GetZombieData(Info.levels[i].id);
            var level = new PveLevelProfile(Info.levels[i], levelInfo);
			// Only the first PvE level starts unlocked; every later level starts locked. Saved
			// level state from Load then overrides this default.
			if (i == 0) {
				level.InitState(AdventureState.Unlocked);
			} else {
				level.InitState(AdventureState.Locked);
			}

			level.OnChange += OnLevelChange;
			// Level state changes also notify the profile itself, in addition to triggering a
			// save. The profile handler is removed in the same detach loop so it is not doubled on
			// re-init.
			level.OnStateChange += profile.OnLevelStateChange;

			profile.PvElevels[i] = level;
		}
		if (profile.Raidlevels != null) {
			foreach (var level in profile.Raidlevels) {
				level.OnChange -= OnLevelChange;
				level.OnStateChange -= profile.OnLevelStateChange;
			}
		}
		profile.Raidlevels = new RaidLevelProfile[Info.raids.Length];
		for (int i = 0; i < Info.raids.Length; i++) {
			var level = new RaidLevelProfile(Info.raids[i]);
			if (i == 0) {
				level.InitState(AdventureState.Unlocked);
			} else {
				level.InitState(AdventureState.Locked);
			}

			level.OnChange += OnLevelChange;
			level.OnStateChange += profile.OnLevelStateChange;

			profile.Raidlevels[i] = level;
		}
		
		if (profile.buildings != null) {
			foreach (BuildingProfile building in profile.buildings) {
				building.OnChange -= OnBuildingChange;
			}
		}
		profile.buildings = new BuildingProfile[Info.buildings.Length];
		for (int i = 0; i < Info.buildings.Length; i++) {
			var building = new BuildingProfile(Info.buildings[i]);
			building.OnChange += OnBuildingChange;

			profile.buildings[i] = building;
		}

        if (profile.tavern != null)
        {
            profile.tavern.OnChange -= OnTavernChange;
        }
        profile.tavern = new TavernProfile();
        profile.tavern.OnChange += OnTavernChange;

        if (profile.mines != null) {
			foreach (MineProfile mine in profile.mines) {
				mine.OnChange -= OnMineChange;
			}
		}
		List<MineProfile> mines = new List<MineProfile>();
		// Mines are derived from the level table rather than from a separate list. A level whose
		// LevelType equals goldMine or metalMine yields one MineProfile keyed by that level's id,
		// and any other level type yields none.
		for (int i = 0; i < Info.levels.Length; i++) {
			PvELevelInfo levelInfo = Info.levels[i];
			if (levelInfo.LevelType == (int)LevelType.goldMine) {
				mines.Add (new MineProfile (levelInfo.id, Info.goldMine, ResourceKind.Metal));
			} else if (levelInfo.LevelType == (int)LevelType.metalMine) {
				mines.Add (new MineProfile (levelInfo.id, Info.metalMine, ResourceKind.Gold));
			}
		}
		// The array is assigned before the handlers are attached. The loop therefore subscribes
		// exactly the objects that the profile holds.
		profile.mines = mines.ToArray();
		foreach (MineProfile mine in profile.mines) {
			mine.OnChange += OnMineChange;
		}

        if (profile.shipYard != null)
        {
            profile.shipYard.OnChange -= OnShipYardChange;
        }
        profile.shipYard = new ShipYardProfile();
        profile.shipYard.OnChange += OnShipYardChange;

        if (profile.gameLogic != null) {
			profile.gameLogic.OnChange -= OnGameLogicChanged;
		}
		profile.gameLogic = new GameLogicProfile();
		profile.gameLogic.OnChange += OnGameLogicChanged;

		if (profile.socialProfile != null) {
			profile.socialProfile.OnProfileFieldChange -= OnSocialProfileFieldChange;
		}
		profile.socialProfile = new SocialProfile();
		profile.socialProfile.OnProfileFieldChange += OnSocialProfileFieldChange;

		if (profile.seaBoosts != null) {
			foreach (SeaBoostProfile boost in profile.seaBoosts) {
				boost.OnCountChange -= profile.SeaBoostChange;
				boost.OnBusyChange -= profile.SeaBoostChange;
				boost.OnCountChange -= OnSeaBoostChange;
			}
		}
		profile.seaBoosts = new SeaBoostProfile[Info.seaBoosts.Length];
		for (int i = 0; i < Info.seaBoosts.Length; i++) {
			// Each sea boost starts with a count of 10. Count changes both notify the profile and
			// save the sea section, while busy changes only notify the profile.
			var boost = new SeaBoostProfile(Info.seaBoosts[i], initCount: 10);
			boost.OnCountChange += profile.SeaBoostChange;
			boost.OnBusyChange += profile.SeaBoostChange;
			boost.OnCountChange += OnSeaBoostChange;

			profile.seaBoosts[i] = boost;
		}

		if (profile.achievesManager.achieves != null) {
			foreach (AchieveProfile achieve in profile.achievesManager.achieves) {
				achieve.OnChange -= OnAchieveChange;
			}
		}
        // The manager is cleared before its achievements array is rebuilt. Init is called only
        // after every slot holds a wired AchieveProfile, so Init sees a complete array.
        profile.achievesManager.Clear();
        profile.achievesManager.achieves = new AchieveProfile[Info.achieves.Length];
		for (int i = 0; i < Info.achieves.Length; i++) {
			var achieve = AchieveProfile.FromInfo(Info.achieves[i]);
			achieve.OnChange += OnAchieveChange;

            profile.achievesManager.achieves[i] = achieve;
		}
        profile.achievesManager.Init();

        // The daily reward index is set to 0 before a reward is selected from it. A saved index,
        // if present, replaces this in Load.
        profile.dailyRewardIndex = 0;
		profile.SelectDailyReward (false);

        profile.chestProfiles = new ChestProfile[Info.chests.Length];
        for(int i = 0; i < Info.chests.Length; i++)
        {
            var chest = new ChestProfile(Info.chests[i]);
            profile.chestProfiles[i] = chest;
        }

        // The sea-ticket grant needs the time source. If it is already initialized the grant check
        // runs immediately; otherwise it is deferred to OnInit, and OnTimeManagerInit detaches
        // itself when it fires.
        if (TimeManager.initialized) {
			OnTimeManagerInit();
		} else {
			TimeManager.instance.OnInit += OnTimeManagerInit;
		}
	}

	/// <summary>
	/// Wipes progress: it resets time and training state and the store discount counter, rebuilds
	/// defaults through Init, then deletes the stored section keys. Init runs before the keys are
	/// removed, and `loaded` is not cleared, so later change events still save the fresh defaults.
	/// </summary>
	public void Reset() {
        TimeManager.instance.Reset();

        TrainProfile.Instance.Reset();

        Info.ResetStoreItemsDiscountCounter();
        Init();
		
		if (isDebugSave) {
			Debug.Log("Reset profile");
		}
		
		// The stored sections that Reset deletes. Any section left off this list survives a reset
		// and would be read back by the next Load.
		string[] profileKeys = new string[] {
            PROFILE_KEY+"."+RESOURCES_KEY,
			PROFILE_KEY+"."+ITEMS_KEY,
			PROFILE_KEY+"."+HEROES_KEY,
			PROFILE_KEY+"."+UNITS_KEY,
			PROFILE_KEY+"."+BOSSES_KEY,
			PROFILE_KEY+"."+PETS_KEY,
			PROFILE_KEY+"."+BUILDINGS_KEY,
			PROFILE_KEY+"."+LEVELS_KEY,
			PROFILE_KEY+"."+SEA_KEY,
			PROFILE_KEY+"."+SEA_TICKETS_KEY,
			PROFILE_KEY+"."+GAME_LOGIC_KEY,
			PROFILE_KEY+"."+ACHIEVES_KEY,
			PROFILE_KEY+"."+DAILY_REWARDS_KEY,
			PROFILE_KEY+"."+GAME_STATS_KEY
		};	
		foreach (string key in profileKeys) {
			RemoveKeyIfExist(key);
		}
		
		AILevel.instance.CleanLevels();
        profile.ResetDailyReward();
        profile.FireUpdates();
		Language.SetDefaultLanguage();
        SocialDailyGiftsWindow.ResetSavedDate();
    }

	/// <summary>
	/// Deletes the key only when it is present.
	/// </summary>
	private void RemoveKeyIfExist(string key) {
		if (PlayerPrefs.HasKey(key)) {
			PlayerPrefs.DeleteKey(key);
		}
	}

	/// <summary>
	/// Restores each stored section over the defaults from Init and returns true only when a
	/// resources key exists. That key is the marker of a returning player. Each section has its own
	/// try/catch, so one malformed JSON string is logged and skipped while the remaining sections
	/// still load.
	/// </summary>
	public bool Load() {
		bool existingUser = false;

		try {
			// Resources
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+RESOURCES_KEY)) {
				existingUser = true;
			
				if (isDebugSave) {
					Debug.Log("Load resources");
				}
			
	            string resourcesJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+RESOURCES_KEY);
	            ResourcesJSONTemplate resources = LitJson.JsonMapper.ToObject<ResourcesJSONTemplate>(resourcesJSON);
				
				for (int i = 0; i < resources.rs.Length; ++i) {
					// The stored int is cast back to ResourceKind and overwrites the default. For
					// example, rs = [{kn:2, cn:50}] sets resources[(ResourceKind)2] = 50. If a
					// kind appears twice, the later entry wins.
					profile.resources[(ResourceKind)resources.rs[i].kn] = resources.rs[i].cn;
				}
				
				if (isDebugSave) {
					Debug.Log("Resources loaded");
				}
			}
			
			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Items
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+ITEMS_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load items");
				}
			
	            string itemsJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+ITEMS_KEY);
	            ItemsJSONTemplate items = LitJson.JsonMapper.ToObject<ItemsJSONTemplate>(itemsJSON);
				for (int i = 0; i < items.it.Length; ++i) {
					var item = ItemProfile.FromJSONTemplate(items.it[i]);
					item.OnChange += OnItemChange;

					profile.items.Add(item);
				}
                // The saved id counter is restored after the items are rebuilt. Items created
                // afterwards then continue numbering past the saved ones.
                ItemProfile.__instanceIdCounter = items.id;
            }
			
			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Heroes
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+HEROES_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load heroes");
				}
			
				string heroesJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+HEROES_KEY);
				HeroesJSONTemplate heroes = LitJson.JsonMapper.ToObject<HeroesJSONTemplate>(heroesJSON);

                // The tower is saved inside the heroes section, so it is replaced here. Its
                // handler moves to the new instance.
                if (profile.tower != null)
                {
                    profile.tower.OnChange -= OnTowerChange;
                }
                profile.tower = TowerProfile.FromJSONTemplate(heroes.tw);
                profile.tower.OnChange += OnTowerChange;

                // The hero list is cleared only when the save has heroes. An empty saved list
                // leaves whatever the list already holds.
                if (heroes.hr.Length > 0) {
					profile.heroes.Clear();
				}
				for (int i = 0; i < heroes.hr.Length; ++i) {
					var hero = HeroProfile.FromJSONTemplate(heroes.hr[i]);
					hero.OnChange += OnHeroChange;
	
					profile.heroes.Add(hero);
				}
            }

			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Units
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+UNITS_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load units");
				}
			
				string unitsJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+UNITS_KEY);
				UnitsJSONTemplate units = LitJson.JsonMapper.ToObject<UnitsJSONTemplate>(unitsJSON);
				for (int i = 0; i < units.un.Length; ++i) {
					// Saved entries are matched by id to the profiles that Init created. An id
					// with no match is ignored, and an Info entry missing from the save keeps its
					// default values.
					var unit = profile.GetUnitById(units.un[i].id);
					if (unit != null)
						unit.UpdateFromJSONTemplate(units.un[i]);
				}
			}

			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Bosses
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+BOSSES_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load bosses");
				}
				string bossesJSON = PlayerPrefs.GetString(PROFILE_KEY + "." + BOSSES_KEY);
				BossesJSONTemplate bosses = LitJson.JsonMapper.ToObject<BossesJSONTemplate>(bossesJSON);
				for (int i = 0; i < bosses.bs.Length; ++i) {
					var boss = profile.GetBossById(bosses.bs[i].id);
					if (boss != null)
						boss.UnpdateFromJSONTemplate (bosses.bs [i]);
				}
			}
			
			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Pets
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+PETS_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load pets");
				}
			
				string petsJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+PETS_KEY);
				PetsJSONTemplate pets = LitJson.JsonMapper.ToObject<PetsJSONTemplate>(petsJSON);
				for (int i = 0; i < pets.pt.Length; ++i) {
					var pet = profile.GetPetById(pets.pt[i].id);
					if (pet != null)
						pet.UnpdateFromJSONTemplate(pets.pt[i]);
				}
			}
			
			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Buildings
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+BUILDINGS_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load buildings");
				}
			
				string buildingsJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+BUILDINGS_KEY);
				BuildingsJSONTemplate buildings = LitJson.JsonMapper.ToObject<BuildingsJSONTemplate>(buildingsJSON);
				for (int i = 0; i < buildings.bl.Length; ++i) {
					var building = profile.GetBuildingById(buildings.bl[i].id);
					if (building != null)
						building.UnpdateFromJSONTemplate(buildings.bl[i]);
				}
			}
			
			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Levels
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+LEVELS_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load levels");
				}
			
				string levelsJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+LEVELS_KEY);
				LevelsJSONTemplate levels = LitJson.JsonMapper.ToObject<LevelsJSONTemplate>(levelsJSON);
				for (int i = 0; i < levels.lv.Length; ++i) {
					var level = profile.GetLevelById(levels.lv[i].id);
					if (level != null)
						level.UnpdateFromJSONTemplate(levels.lv[i]);
				}
				// The null check lets a levels JSON without a raid array load. In that case the
				// raid levels keep their Init state.
				for (int i = 0; levels.rd != null && i < levels.rd.Length; ++i) {
					var level = profile.GetRaidLevelById(levels.rd[i].id);
					if (level != null)
						level.UnpdateFromJSONTemplate(levels.rd[i]);
				}
				// The tavern and the mines share the levels key, so all three groups are restored
				// from the same JSON object.
				profile.tavern.UnpdateFromJSONTemplate(levels.tv);
				for (int i = 0; i < levels.mn.Length; ++i) {
					var mine = profile.GetMineById(levels.mn[i].id);
					if (mine != null)
						mine.UnpdateFromJSONTemplate(levels.mn[i]);
				}
			}
			
			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Sea
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+SEA_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load sea");
				}
			
				string seaJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+SEA_KEY);
				SeaJSONTemplate sea = LitJson.JsonMapper.ToObject<SeaJSONTemplate>(seaJSON);
				
				// Only the stored maximum sea distance, the shipyard and the boost counts are
				// applied here. The `dt` field of the template is not read in this file.
				profile.UpdateSeaDistance(sea.sd);
				
				profile.shipYard.UpdateFromJSONTemplate(sea.sy);
				for (int i = 0; i < sea.sb.Length; ++i) {
					var userSeaBoost = profile.GetSeaBoostById(sea.sb[i].id);
					if (userSeaBoost != null)
	                    userSeaBoost.UnpdateFromJSONTemplate(sea.sb[i]);
				}
			}

			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			try {
			// Game Logic
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+GAME_LOGIC_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load game logic");
				}

				string gameLogicJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+GAME_LOGIC_KEY);
				GameLogicProfile.JSONTemplate gameLogic = LitJson.JsonMapper.ToObject<GameLogicProfile.JSONTemplate>(gameLogicJSON);
	
				profile.gameLogic.UpdateFromJSONTemplate(gameLogic);
			}

			} catch (Exception exception) {
				Debug.LogException(exception);
			}
			// The social section also sits inside this try block. The try/catch blocks below are
			// separate, and they log only the exception message.
			try {
			// Social
			if (PlayerPrefs.HasKey(PROFILE_KEY + "." + SOCIAL_KEY)) {
				if (isDebugSave) {
					Debug.Log("Load social");
				}

				string socialJSON = PlayerPrefs.GetString(PROFILE_KEY + "." + SOCIAL_KEY);
				SocialProfile.JSONTemplate social = LitJson.JsonMapper.ToObject<SocialProfile.JSONTemplate>(socialJSON);

				profile.socialProfile.UpdateFromJSONTemplate(social);
			}
		} catch (Exception exception) {
			Debug.LogException(exception);
		}

		// These sections are checked for their key before the try. A failed parse then leaves the
		// Init defaults in place.
		if (PlayerPrefs.HasKey(PROFILE_KEY + "." + ACHIEVES_KEY)) {
			try {
				if (isDebugSave) {
					Debug.Log("Load achieves");
				}
			
	            string achievesJSON = PlayerPrefs.GetString(PROFILE_KEY+"."+ACHIEVES_KEY);
				AchievesJSONTemplate achieves = LitJson.JsonMapper.ToObject<AchievesJSONTemplate>(achievesJSON);
				for (int i = 0; i < achieves.ac.Length; ++i) {
					var achieve = profile.achievesManager.GetAchieveById(achieves.ac[i].id);
					if (achieve != null)
						achieve.UnpdateFromJSONTemplate(achieves.ac[i]);
				}
			} catch (Exception exception) {
				Debug.Log(exception.Message);
			}
        }

		if (PlayerPrefs.HasKey(PROFILE_KEY + "." + DAILY_REWARDS_KEY)) {
			try {
				if (isDebugSave) {
					Debug.Log("Load daily reward");
				}

				string dailyRewardsJSON = PlayerPrefs.GetString(PROFILE_KEY + "." + DAILY_REWARDS_KEY);
				DailyRewardsJSONTemplate dailyRewards = LitJson.JsonMapper.ToObject<DailyRewardsJSONTemplate>(dailyRewardsJSON);

				profile.dailyRewardIndex = dailyRewards.idx;
				// The reward is rebuilt from the stored kind and count. For example, rs {kn:1,
				// cn:20} becomes a ResourceCount of (ResourceKind)1 with a count of 20.
				ResourceCount dailyReward = new ResourceCount ((ResourceKind)dailyRewards.rs.kn, dailyRewards.rs.cn);
				profile.dailyReward = dailyReward;
			} catch (Exception exception) {
				Debug.Log(exception.Message);
			}
        } else {
			// With no stored daily reward, a fresh one is generated instead of keeping the one
			// picked during Init.
			profile.ResetDailyReward();
		}

		if (PlayerPrefs.HasKey(PROFILE_KEY + "." + GAME_STATS_KEY)) {
			try {
				if (isDebugSave) {
					Debug.Log("Load game stats");
				}

				string gameStatsJSON = PlayerPrefs.GetString(PROFILE_KEY + "." + GAME_STATS_KEY);
				GameStatsJSONTemplate gameStats = LitJson.JsonMapper.ToObject<GameStatsJSONTemplate>(gameStatsJSON);
	
				profile.winCount = gameStats.wc;
				profile.totalGamesPlayed = gameStats.tg;
			} catch (Exception exception) {
				Debug.Log(exception.Message);
			}
        }

        // Chests are initialized only after every section has been restored. Their Init can
        // therefore read the loaded state.
        for(int i = 0; i < profile.chestProfiles.Length; i++)
        {
            var chest = profile.chestProfiles[i];
            chest.Init();
        }

        // Listeners are notified once with the fully restored profile. Saving is still off at this
        // point.
        profile.FireUpdates();

		// Saving is enabled only from here on. Anything CheckPurchasedBuildings triggers is
		// therefore persisted, including building changes that make units available.
		loaded = true;

		CheckPurchasedBuildings ();

		return existingUser;
	}

	#region TimeManager

	/// <summary>
	/// Grants daily sea tickets only when the time is web-synchronized. The stored ticks are
	/// compared by calendar date, and 10 tickets are added when the stored day differs from today
	/// or no day is stored. For example, a stored date D with today at D+1 adds 10 tickets and then
	/// stores D+1, so a second call on D+1 adds nothing.
	/// </summary>
	private void OnTimeManagerInit() {
		TimeManager.instance.OnInit -= OnTimeManagerInit;
		if (TimeManager.webSynchronized) {
			DateTime today = TimeManager.instance.currentTime.Date;
			if (PlayerPrefs.HasKey(PROFILE_KEY+"."+SEA_TICKETS_KEY)) {
				string ticksBefore = PlayerPrefs.GetString(PROFILE_KEY+"."+SEA_TICKETS_KEY);
				DateTime dayBefore = new DateTime(long.Parse(ticksBefore)).Date;
				if (dayBefore != today) {
					Profile.instance.AddResource(ResourceKind.SeaTickets, 10);
				}
			} else {
				Profile.instance.AddResource(ResourceKind.SeaTickets, 10);
			}
			// Today's midnight ticks are written whether or not tickets were granted. Without
			// synchronization nothing is written and nothing is granted.
			PlayerPrefs.SetString(PROFILE_KEY+"."+SEA_TICKETS_KEY, today.Ticks.ToString());
		}
	}

	#endregion

	/// <summary>
	/// The short field names are the JSON property names in stored data. Renaming any of these
	/// template fields would make existing saves map to nulls or zeros.
	/// </summary>
	public class ResourceJSONTemplate {
		public int kn;
		public int cn;
	}

	public class ResourcesJSONTemplate {
		public ResourceJSONTemplate[] rs;
	}

	public class ItemsJSONTemplate {
        /// <summary>
        /// `id` carries ItemProfile's instance id counter, not an item id.
        /// </summary>
        public int id;
		public ItemProfile.JSONTemplate[] it;
	}

	public class HeroesJSONTemplate {
        public TowerProfile.JSONTemplate tw;
        public HeroProfile.JSONTemplate[] hr;
    }

	public class UnitsJSONTemplate {
		public UnitProfile.JSONTemplate[] un;
	}

	public class BossesJSONTemplate {
		public BossProfile.JSONTemplate[] bs;
	}

	public class PetsJSONTemplate {
		public PetProfile.JSONTemplate[] pt;
	}

	public class LevelsJSONTemplate {
		public LevelProfile.JSONTemplate[] lv;
		/// <summary>
		/// `rd` holds raid levels in the same LevelProfile template shape as `lv`.
		/// </summary>
		public LevelProfile.JSONTemplate[] rd;
		public TavernProfile.JSONTemplate tv;
		public MineProfile.JSONTemplate[] mn;
	}

	public class BuildingsJSONTemplate {
		public BuildingProfile.JSONTemplate[] bl;
	}

	public class SeaJSONTemplate {
		public int sd;
		public ShipYardProfile.JSONTemplate sy;
		public SeaBoostProfile.JSONTemplate[] sb;
		public string dt;
	}

	public class AchievesJSONTemplate {
		public AchieveProfile.JSONTemplate[] ac;
	}

	public class DailyRewardsJSONTemplate {
		public int idx;
		public ResourceJSONTemplate rs;
	}

	public class GameStatsJSONTemplate {
		public int wc;
		public int tg;
	}
		
	#region OnChange

	/// <summary>
	/// Rewrites the whole resources section from the dictionary. The array is sized to the
	/// dictionary's Count and filled in enumeration order through the running index k.
	/// </summary>
	public void SaveResources() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save resources");
		}
		
		ResourcesJSONTemplate resources = new ResourcesJSONTemplate();
		resources.rs = new ResourceJSONTemplate[profile.resources.Count];
		int k = 0;
		foreach (KeyValuePair<ResourceKind, int> pair in profile.resources) {
			resources.rs[k] = new ResourceJSONTemplate();
			resources.rs[k].kn = (int)pair.Key;
			resources.rs[k].cn = pair.Value;
			
			k++;
		}
        string resourcesJSON = LitJson.JsonMapper.ToJson(resources);
		PlayerPrefs.SetString(PROFILE_KEY+"."+RESOURCES_KEY, resourcesJSON);
	}
	
	public void OnItemChange(ItemProfile item) {
		SaveItems();
	}
	
	/// <summary>
	/// Each Save method serializes a full snapshot of its group and overwrites its key. A change to
	/// one item therefore rewrites all items along with the current id counter.
	/// </summary>
	public void SaveItems() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save items");
		}
		
		ItemsJSONTemplate items = new ItemsJSONTemplate();
        items.id = ItemProfile.__instanceIdCounter;
		items.it = new ItemProfile.JSONTemplate[profile.items.Count];
		for (int i = 0; i < profile.items.Count; ++i) {
			items.it[i] = profile.items[i].GetJSONTemplate();
		}
        string itemsJSON = LitJson.JsonMapper.ToJson(items);
		PlayerPrefs.SetString(PROFILE_KEY+"."+ITEMS_KEY, itemsJSON);
	}
	
	public void OnTowerChange(TowerProfile tower)
    {
        SaveHeroes();
    }

	public void OnHeroChange(BaseUnitProfile hero) {
		SaveHeroes();
	}
	
	/// <summary>
	/// The tower and all heroes share the heroes key. A change to either one triggers this same
	/// full rewrite.
	/// </summary>
	public void SaveHeroes() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save heroes");
		}
		
		var heroes = new HeroesJSONTemplate();
        heroes.tw = profile.tower.GetJSONTemplate();
        heroes.hr = new HeroProfile.JSONTemplate[profile.heroes.Count];
        for (int i = 0; i < profile.heroes.Count; ++i) {
			heroes.hr[i] = profile.heroes[i].GetJSONTemplate();
		}
        string heroesJSON = LitJson.JsonMapper.ToJson(heroes);
		PlayerPrefs.SetString(PROFILE_KEY+"."+HEROES_KEY, heroesJSON);
	}
	
	public void OnUnitChange(BaseUnitProfile unit) {
		SaveUnits();
	}
	
	public void SaveUnits() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save units");
		}
		
		var units = new UnitsJSONTemplate();
		units.un = new UnitProfile.JSONTemplate[profile.units.Length];
		for (int i = 0; i < profile.units.Length; ++i) {
			units.un[i] = profile.units[i].GetJSONTemplate();
		}
        string unitsJSON = LitJson.JsonMapper.ToJson(units);
		PlayerPrefs.SetString(PROFILE_KEY+"."+UNITS_KEY, unitsJSON);
	}
	
	public void OnBossChange(BaseUnitProfile boss) {
		SaveBosses();
	}
	
	public void SaveBosses() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save bosses");
		}
		
		var bosses = new BossesJSONTemplate();
		bosses.bs = new BossProfile.JSONTemplate[profile.bosses.Length];
		for (int i = 0; i < profile.bosses.Length; ++i) {
			bosses.bs[i] = profile.bosses[i].GetJSONTemplate();
		}
        string bossesJSON = LitJson.JsonMapper.ToJson(bosses);
		PlayerPrefs.SetString(PROFILE_KEY+"."+BOSSES_KEY, bossesJSON);
	}
	
	public void OnPetChange(PetProfile pet) {
		SavePets();
	}
	
	public void SavePets() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save PETS");
		}
		
		var pets = new PetsJSONTemplate();
		pets.pt = new PetProfile.JSONTemplate[profile.pets.Length];
		for (int i = 0; i < profile.pets.Length; ++i) {
			pets.pt[i] = profile.pets[i].GetJSONTemplate();
		}
        string petsJSON = LitJson.JsonMapper.ToJson(pets);
		PlayerPrefs.SetString(PROFILE_KEY+"."+PETS_KEY, petsJSON);
	}

	/// <summary>
	/// First marks the unit tied to this building as available, and only once loading has finished.
	/// It then writes every building's template to the buildings key.
	/// </summary>
	public void OnBuildingChange(BuildingProfile building) {
		ChangeUnitAvailability (building.data.UnitId); 

		var buildings = new BuildingsJSONTemplate();
		buildings.bl = new BuildingProfile.JSONTemplate[profile.buildings.Length];
		for (int i = 0; i < profile.buildings.Length; ++i) {
			buildings.bl[i] = profile.buildings[i].GetJSONTemplate();
		}
        string buildingsJSON = LitJson.JsonMapper.ToJson(buildings);
		PlayerPrefs.SetString(PROFILE_KEY+"."+BUILDINGS_KEY, buildingsJSON);
	}

	public void OnLevelChange(LevelProfile level) {
		SaveLevels();
	}
	
	public void OnTavernChange(TavernProfile tavern) {
		SaveLevels();
	}
	
	public void OnMineChange(MineProfile mine) {
		SaveLevels();
	}
	
	/// <summary>
	/// PvE levels, raid levels, the tavern and all mines share one key. A change to any of them, or
	/// to the tavern or a mine, serializes all four groups together.
	/// </summary>
	public void SaveLevels() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save levels");
		}
		
		var levels = new LevelsJSONTemplate();
		levels.lv = new LevelProfile.JSONTemplate[profile.PvElevels.Length];
		for (int i = 0; i < profile.PvElevels.Length; ++i) {
			levels.lv[i] = profile.PvElevels[i].GetJSONTemplate();
		}
		levels.rd = new LevelProfile.JSONTemplate[profile.Raidlevels.Length];
		for (int i = 0; i < profile.Raidlevels.Length; ++i) {
			levels.rd[i] = profile.Raidlevels[i].GetJSONTemplate();
		}
		levels.tv = profile.tavern.GetJSONTemplate();
		levels.mn = new MineProfile.JSONTemplate[profile.mines.Length];
		for (int i = 0; i < profile.mines.Length; ++i) {
			levels.mn[i] = profile.mines[i].GetJSONTemplate();
		}
        string levelsJSON = LitJson.JsonMapper.ToJson(levels);
		PlayerPrefs.SetString(PROFILE_KEY+"."+LEVELS_KEY, levelsJSON);
	}
	
	public void OnShipYardChange(ShipYardProfile shipYard) {
		SaveSea();
	}
	
	public void OnSeaBoostChange(SeaBoostProfile seaBoost) {
		SaveSea();
	}

	public void OnGameLogicChanged(object profile) {
		saveGameLogic();
	}

	void OnSocialProfileFieldChange (SocialProfile profile, string fieldName, object oldValue, object newValue)
	{
		saveSocialProfile ();
	}

	/// <summary>
	/// The shipyard and the boosts are saved under the sea key together with the profile's current
	/// maxSeaDistance.
	/// </summary>
	public void SaveSea() {
		if (!loaded) {
			return;
		}
	
		if (isDebugSave) {
			Debug.Log("Save sea");
		}
	
		SeaJSONTemplate sea = new SeaJSONTemplate();
		sea.sd = profile.maxSeaDistance;
		sea.sy = profile.shipYard.GetJSONTemplate();
		sea.sb = new SeaBoostProfile.JSONTemplate[profile.seaBoosts.Length];
		for (int i = 0; i < profile.seaBoosts.Length; ++i) {
			sea.sb[i] = profile.seaBoosts[i].GetJSONTemplate();
		}
		string seaJSON = LitJson.JsonMapper.ToJson(sea);
		PlayerPrefs.SetString(PROFILE_KEY+"."+SEA_KEY, seaJSON);
	}
	
	public void saveGameLogic() {
		if (!loaded) {
			return;
		}

		if (isDebugSave) {
			Debug.Log("Save game logic");
		}

		GameLogicProfile.JSONTemplate gameLogic = profile.gameLogic.GetJSONTemplate();
		string gameLogicJSON = LitJson.JsonMapper.ToJson(gameLogic);
		PlayerPrefs.SetString(PROFILE_KEY + "." + GAME_LOGIC_KEY, gameLogicJSON);
	}

	public void saveSocialProfile() {
		if (!loaded) {
			return;
		}

		if (isDebugSave) {
			Debug.Log("Save social");
		}

		SocialProfile.JSONTemplate social = profile.socialProfile.GetJSONTemplate();
		string socialJSON = LitJson.JsonMapper.ToJson(social);
		PlayerPrefs.SetString(PROFILE_KEY + "." + SOCIAL_KEY, socialJSON);
	}

	public void OnAchieveChange(AchieveProfile achieve) {
		SaveAchieves();
	}

	public void SaveAchieves() {
		if (!loaded) {
			return;
		}
		
		if (isDebugSave) {
			Debug.Log("Save achieves");
		}
		
		AchievesJSONTemplate achieves = new AchievesJSONTemplate();
		achieves.ac = new AchieveProfile.JSONTemplate[profile.achievesManager.achieves.Length];
		for (int i = 0; i < profile.achievesManager.achieves.Length; ++i) {
			achieves.ac[i] = profile.achievesManager.achieves[i].GetJSONTemplate();
		}
		string achievesJSON = LitJson.JsonMapper.ToJson(achieves);
		PlayerPrefs.SetString(PROFILE_KEY + "." + ACHIEVES_KEY, achievesJSON);
	}

	/// <summary>
	/// Stores the current index and the reward's kind as an int plus its count. These are the
	/// values Load reads back into dailyRewardIndex and dailyReward.
	/// </summary>
	public void SaveDailyRewards() {
		if (!loaded) {
			return;
		}

		if (isDebugSave) {
			Debug.Log("Save daily rewards");
		}

		DailyRewardsJSONTemplate dailyRewards = new DailyRewardsJSONTemplate();
		dailyRewards.idx = profile.dailyRewardIndex;
		dailyRewards.rs = new ResourceJSONTemplate ();
		dailyRewards.rs.kn = (int)profile.dailyReward.kind;
		dailyRewards.rs.cn = profile.dailyReward.count;
		string dailyRewardsJSON = LitJson.JsonMapper.ToJson(dailyRewards);
		PlayerPrefs.SetString(PROFILE_KEY+"."+DAILY_REWARDS_KEY, dailyRewardsJSON);
	}

	/// <summary>
	/// Writes only the win count and the total games played. No change event in this file calls it.
	/// </summary>
	public void saveGameStats() {
		if (!loaded) {
			return;
		}

		if (isDebugSave) {
			Debug.Log("Save game stats");
		}

		GameStatsJSONTemplate gameStats = new GameStatsJSONTemplate();
		gameStats.wc = profile.winCount;
		gameStats.tg = profile.totalGamesPlayed;
		string gameLogicJSON = LitJson.JsonMapper.ToJson(gameStats);
		PlayerPrefs.SetString(PROFILE_KEY + "." + GAME_STATS_KEY, gameLogicJSON);
	}

	/// <summary>
	/// Asks each building to re-check its purchase state. This runs after `loaded` is set, so
	/// resulting building changes are saved.
	/// </summary>
	private void CheckPurchasedBuildings () {
		foreach (var building in profile.buildings) {
			building.CheckPurchased ();
		}
	}

	/// <summary>
	/// Array.Find returns the first unit whose Id matches. That unit is flagged available, and the
	/// change takes effect only after Load has completed.
	/// </summary>
	private void ChangeUnitAvailability (int unitId) {
		if (loaded) {
            var unit = Array.Find<UnitProfile>(profile.units, delegate(UnitProfile x)
            {
                return x.Id == unitId;
            });
            unit.available = true;
		}
	}

	#endregion
}

/*
 * A developer window whose button and toggle handlers call game singletons directly to grant
 * resources, spawn, transform or destroy units, change level and achievement states, tune chip and
 * bonus settings, and scale game time. OnEnable copies the current static and singleton state into
 * every control. It shows only the panels that match whether a land battle, a sea battle or no
 * game is running. Unit ids and the resource amount typed into the inputs live in static fields,
 * so they survive closing and reopening. OnClose hides the window and then raises
 * OnCloseDevelopWindow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeveloperWindow : MonoBehaviour
{
	[SerializeField]
	private GameObject pigLuckEffectPrefab;

	/// <summary>
	/// Assigned with = by DeveloperMenuPanel.Start, which replaces any earlier handler. It is
	/// invoked only from OnClose, after the window is hidden.
	/// </summary>
	public CloseEvent OnCloseDevelopWindow;

	public Toggle diagonalMatchingToggle;

	public Toggle blueChipsToggle;

	public Toggle greenChipsToggle;

	public Toggle purpleChipsToggle;

	public Toggle redChipsToggle;

	public Toggle yellowChipsToggle;

	public Toggle redLightningChipsToggle;

	public Toggle musicToggle;

	public Toggle effectsToggle;

	public UpDownInput bonusCount1Input;

	public UpDownInput bonusCount2Input;

	public UpDownInput bonusCount3Input;

	public GameObject InGamePanel;

	public GameObject InSeaGamePanel;

	public GameObject MenuGamePanel;

	public GameObject ResourceButton;

	public GameObject PetButton;

	public GameObject UnitButton;

	public Text downloadingCmsStatus;

	public string cmsUrl;

	public string localeUrl;

	public InputField PlayerInput;

	public InputField EnemyInput;

	public InputField SeaEnemyInput;

	public InputField ResourceInput;

	public Toggle PlayerGodModeToggle;

	public Toggle EnemyGodModeToggle;

	/// <summary>
	/// These four values are static, so they outlive the window; OnEnable writes them back into the
	/// input fields. ResourceCountAdds is also used by AddUnit as a unit id.
	/// </summary>
	private static int currentUnitIDForPlayer = 0;

	private static int currentUnitIDForEnemy = 0;

	private static int currentSeaUnitIDForEnemy = 0;

	private static int ResourceCountAdds = 0;

	/// <summary>
	/// Used by BreakAllBuildingOnMap until SelectMap replaces it.
	/// </summary>
	private int MapCurrentNum = 9000;

	public bool isZombieMod
	{
		get;
		private set;
	}

	/// <summary>
	/// Static, so the choice persists across openings; only SetGodModeForPlayer and
	/// SetGodModeForEnemy change these two values.
	/// </summary>
	public static bool isGodPlayerMode
	{
		get;
		private set;
	}

	public static bool isGodEnemyMode
	{
		get;
		private set;
	}

	private void OnEnable()
	{
		PlayerGodModeToggle.isOn = isGodPlayerMode;
		EnemyGodModeToggle.isOn = isGodEnemyMode;
		PlayerInput.text = currentUnitIDForPlayer.ToString();
		EnemyInput.text = currentUnitIDForEnemy.ToString();
		SeaEnemyInput.text = currentSeaUnitIDForEnemy.ToString();
		ResourceInput.text = ResourceCountAdds.ToString();
		// The toggle shows the inverse of ChipsSettings.diagonalMatching;
		// OnDiagonalMatchingToggleValueChanged inverts it back when writing.
		diagonalMatchingToggle.isOn = !ChipsSettings.diagonalMatching;
		blueChipsToggle.isOn = ChipsSettings.blueChipsEnabled;
		greenChipsToggle.isOn = ChipsSettings.greenChipsEnabled;
		purpleChipsToggle.isOn = ChipsSettings.purpleChipsEnabled;
		redChipsToggle.isOn = ChipsSettings.redChipsEnabled;
		yellowChipsToggle.isOn = ChipsSettings.yellowChipsEnabled;
		redLightningChipsToggle.isOn = ChipsSettings.redLightningChipsEnabled;
		musicToggle.isOn = SoundManager.instance.isMusicEnabled;
		effectsToggle.isOn = SoundManager.instance.isEffectsEnabled;
		bonusCount1Input.value = Game.bonusCount1;
		bonusCount2Input.value = Game.bonusCount2;
		bonusCount3Input.value = Game.bonusCount3;
		bonusCount1Input.OnValueChange += OnBonusCount1InputValueChanged;
		bonusCount2Input.OnValueChange += OnBonusCount2InputValueChanged;
		bonusCount3Input.OnValueChange += OnBonusCount3InputValueChanged;
		// The in-battle panels need Game.instance and the matching battlefield, while the menu and
		// resource controls appear only when no game instance exists.
		InGamePanel.SetActive(Game.instance != null && Game.instance.battleField != null);
		InSeaGamePanel.SetActive(Game.instance != null && Game.instance.shipBattleField != null);
		MenuGamePanel.SetActive(Game.instance == null);
		ResourceButton.SetActive(Game.instance == null);
		PetButton.SetActive(Game.instance != null && Game.instance.battleField != null);
		UnitButton.SetActive(Game.instance != null && Game.instance.battleField != null);
		downloadingCmsStatus.text = cmsUrl;
	}

	public void KillCurrentHero()
	{
		Race[] races = Game.instance.battleField.races;
		foreach (Race race in races)
		{
			if (race.isPlayer)
			{
				Hero hero = race.Gate as Hero;
				// The bool conversion uses Unity's object test, so a gate that is not a Hero, or a
				// destroyed one, is skipped.
				if ((bool)hero)
				{
					hero.DestroyUnit();
				}
			}
		}
		OnClose();
	}

	public void CreateSeaEntity()
	{
		// Nothing spawns while the Freezing sea boost is active.
		if (!Profile.instance.IsBoostActive(SeaBoostKind.Freezing))
		{
			Game.instance.shipBattleField.enemy.ForceInstantiateEntity(currentSeaUnitIDForEnemy);
		}
	}

	public void ClearSea()
	{
		EnemyS enemy = Game.instance.shipBattleField.enemy;
		// Walks from the end so the indices stay valid if destroying an entity removes it from
		// currentEntitiesList. The background is lightened once per destroyed entity while the sea
		// stays stormed.
		for (int i = enemy.currentEntitiesList.Count - 1; i >= 0; i--)
		{
			enemy.currentEntitiesList[i].DestroyUnitImid();
			SeaBackground seaBack = Game.instance.shipBattleField.seaBack;
			if (seaBack.IsStormed)
			{
				seaBack.LighterBackground();
			}
		}
	}

	public void AddFieldChest()
	{
		Game.instance.AddRewardChest();
	}

	public void ShowEnforcerUpdate()
	{
		Hint.instance.Show("UpdateVersionHint");
	}

	public void SelectMap(int num)
	{
		MapCurrentNum = num;
	}

	public void BreakAllBuildingOnMap()
	{
		PveLevelProfile[] pVELevelsByMapID = Profile.instance.GetPVELevelsByMapID(MapCurrentNum);
		for (int i = 0; i < pVELevelsByMapID.Length; i++)
		{
			// Only capturable levels of the selected map change; all others keep their state.
			if (pVELevelsByMapID[i].CanBeCaptured)
			{
				pVELevelsByMapID[i].state = AdventureState.Captured;
			}
		}
	}

	public void SetGodModeForPlayer(bool value)
	{
		isGodPlayerMode = value;
	}

	public void SetGodModeForEnemy(bool value)
	{
		isGodEnemyMode = value;
	}

	public void SetResourceCountAdds(string count)
	{
		// Convert.ToInt32 throws FormatException on non-numeric text and OverflowException outside
		// the int range, while a null string gives 0.
		ResourceCountAdds = Convert.ToInt32(count);
	}

	public void SetUnitIDForPlayer(string id)
	{
		currentUnitIDForPlayer = Convert.ToInt32(id);
	}

	public void SetUnitIDForEnemy(string id)
	{
		currentUnitIDForEnemy = Convert.ToInt32(id);
	}

	public void SetUnitIDForSeaEnemy(string id)
	{
		currentSeaUnitIDForEnemy = Convert.ToInt32(id);
	}

	public void GetResource(int HashKind)
	{
		// Adds the stored amount to the current balance, for example 150 plus 50 gives 200. A
		// negative stored amount lowers the balance instead.
		ResourceKind resourceKind = (ResourceKind)HashKind;
		int amount = Profile.instance.GetResource(resourceKind);
		amount += ResourceCountAdds;
		Profile.instance.SetResource(resourceKind, amount);
	}

	public void LevelUp()
	{
		// The experience table is read at townLevel minus one, so town level 1 reads entry 0.
		Profile.instance.experience += (int)Info.experience[Profile.instance.townLevel - 1].experience;
	}

	public void SetUpMode(bool isZombie)
	{
		isZombieMod = isZombie;
	}

	public void CustomLevel(int episodeID)
	{
		// The episode is set before the unit override and the launch, so both of them use the new
		// episode.
		Profile.instance.Episode = episodeID;
		Profile.instance.OverrideLocationUnits();
		GameLauncher.startLocalGame(GameMode.SimpleGame);
	}

	public void AllEnemyUnitsFightEngage()
	{
		// Race index 1 is treated as the enemy here; every created unit is reset.
		customCollection.UnitCollection<DynamicUnit> created_units = Game.instance.battleField.races[1].created_units;
		foreach (DynamicUnit item in created_units)
		{
			item.resetUnit();
		}
	}

	public void AllEnemyUnitsGoToBase()
	{
		customCollection.UnitCollection<DynamicUnit> created_units = Game.instance.battleField.races[1].created_units;
		foreach (DynamicUnit item in created_units)
		{
			// Units already heading to or standing at the base are reset. All others get a
			// go-to-base command.
			if (item.isGoingToBase || item.isStayOnBase)
			{
				item.resetUnit();
				Debug.Log("is going to base - " + item.isGoingToBase + " is stay on base - " + item.isStayOnBase);
			}
			else
			{
				item.addChangeStateCommand(UnitState.gotoBase);
			}
		}
	}

	public void UnlockAllAchieves()
	{
		foreach (AchieveProfile achieve in Profile.instance.achievesManager.achieves)
		{
			achieve.isComplete = true;
		}
	}

	public void SlowTheTime()
	{
		// The clamp keeps timeScale between 0 and 1, so RapidTheTime can only restore normal
		// speed. For example, 0.95 plus 0.1 becomes 1, and 0.05 minus 0.1 becomes 0.
		Time.timeScale = Mathf.Clamp(Time.timeScale - 0.1f, 0f, 1f);
	}

	public void RapidTheTime()
	{
		Time.timeScale = Mathf.Clamp(Time.timeScale + 0.1f, 0f, 1f);
	}

	public void GedDynData()
	{
		Debug.Log(Profile.instance.levelsInfo);
		Debug.Log(Profile.instance.Episode);
	}

	public void GetStaticData()
	{
		Debug.Log(Info.GetUnitsInfo());
		Debug.Log(Info.GetBuildingsInfo());
	}

	public void Win()
	{
		Debug.Log("DEVCONSOLE: WIN");
		LocalServer localServer = UnityEngine.Object.FindObjectOfType<LocalServer>();
		// Works only when a LocalServer exists in the scene; the window closes either way.
		if ((bool)localServer)
		{
			localServer.winLocalPlayer();
		}
		else
		{
			Debug.Log("can be handled only in local mode");
		}
		OnClose();
	}

	public void UseChestEffect()
	{
		Debug.Log("DEVCONSOLE: CHEST SPAWN");
		Game.instance._mapEffectManager.Play(MapAbilityType.Chest, null);
	}

	public void UseCloudEffect()
	{
		Debug.Log("DEVCONSOLE: DREAMINESS CLOUD SPAWN");
		Game.instance._mapEffectManager.Play(MapAbilityType.Dreaminess, null);
	}

	public void UseLightning()
	{
		BattleField battleField = Game.instance.battleField;
		// The last race is taken as the enemy. Null entries are removed from the copy first, so
		// the strike always targets the first live entry.
		List<DynamicUnit> list = new List<DynamicUnit>(battleField.races[battleField.races.Length - 1].created_units);
		list.RemoveAll((DynamicUnit unit) => unit == null);
		if (list.Count > 0)
		{
			Debug.Log("DEVCONSOLE: USE LIGHTNING ON ENEMY: instanceId=" + list[0].instanceId);
			Game.instance.effectsManager.ShowLightning(Vector3.zero, list[0]);
		}
	}

	public void UseLightningForPlayer()
	{
		BattleField battleField = Game.instance.battleField;
		List<DynamicUnit> list = new List<DynamicUnit>(battleField.races[0].created_units);
		list.RemoveAll((DynamicUnit unit) => unit == null);
		if (list.Count > 0)
		{
			Debug.Log("DEVCONSOLE: USE LIGHTNING ON PLAYER: instanceId=" + list[0].instanceId);
			Game.instance.effectsManager.ShowLightning(Vector3.zero, list[0]);
		}
		OnClose();
	}

	public void ClearAllEffects()
	{
		Debug.Log("DEVCONSOLE: MAP EFFECTS REMOVED");
		Game.instance._mapEffectManager.ClearField();
	}

	public void CreatePlayerPet(int petId)
	{
		SessionManager.instance.currentSession.adminSummon(getPlayerId(mine: true), petId);
	}

	public void CreateEnemyPet(int petId)
	{
		SessionManager.instance.currentSession.adminSummon(getPlayerId(mine: false), petId);
	}

	public void CreateEnemyUnit()
	{
		createUnit(getPlayerId(mine: false), currentUnitIDForEnemy);
	}

	public void CreatePlayerUnit()
	{
		createUnit(getPlayerId(mine: true), currentUnitIDForPlayer);
	}

	public void CreateRandomUnit(int raceIndex)
	{
		// Race index 0 picks from the player's selected units, and any other index picks from the
		// enemy units. Random.Range with ints excludes the upper bound, so the index stays in
		// range.
		BaseUnitProfile[] units = ((raceIndex != 0) ? Profile.instance.enemyUnits() : Profile.instance.selectedUnits());
		if (units.Length > 0)
		{
			int id = units[UnityEngine.Random.Range(0, units.Length)].Id;
			createUnit(getPlayerId(raceIndex == 0), id);
		}
	}

	private void createUnit(long playerId, int unitId)
	{
		SessionManager.instance.currentSession.requestUnit(playerId, unitId);
	}

	private long getPlayerId(bool mine)
	{
		GameSession currentSession = SessionManager.instance.currentSession;
		long myId = currentSession.myId;
		if (mine)
		{
			return myId;
		}
		taltalia.model.SharedArmy[] players = currentSession.getPlayers();
		// Returns the first of the first two players whose OwnerID differs from mine, so a session
		// with fewer than two players would throw.
		return (players[0].OwnerID != myId) ? players[0].OwnerID : players[1].OwnerID;
	}

	public void OnOpenAllClick()
	{
		LevelProfile[] pvElevels = Profile.instance.PvElevels;
		foreach (LevelProfile levelProfile in pvElevels)
		{
			levelProfile.state = AdventureState.Completed;
			// Every PvE level is marked Completed. The as cast passes null to UnlockUnitByLevel
			// for any level that is not a PveLevelProfile.
			Profile.instance.UnlockUnitByLevel(levelProfile as PveLevelProfile);
		}
	}

	public void OnOpenAllRaidsClick()
	{
		for (int i = 0; i < Profile.instance.Raidlevels.Length; i++)
		{
			RaidLevelProfile raidLevelProfile = Profile.instance.Raidlevels[i];
			raidLevelProfile.state = AdventureState.Completed;
		}
	}

	public void OnResetClick()
	{
		LevelProfile[] pvElevels = Profile.instance.PvElevels;
		foreach (LevelProfile levelProfile in pvElevels)
		{
			// Every level except id 9001 is locked. Stored preferences and the profile saver are
			// then wiped.
			if (levelProfile.basedata.id != 9001)
			{
				levelProfile.state = AdventureState.Locked;
			}
		}
		PlayerPrefs.DeleteAll();
		Profile.instance.saver.Reset();
	}

	public void OnResetTutorialClick()
	{
		Tutorial.instance.Reset();
	}

	public void OnSkipTutorialClick()
	{
		Tutorial.instance.SkipAll();
	}

	public void OnAddMoneyClick()
	{
		Profile.instance.gold += 20000;
	}

	public void OnDiagonalMatchingToggleValueChanged()
	{
		ChipsSettings.diagonalMatching = !diagonalMatchingToggle.isOn;
		DeveloperButton.SaveSettings();
	}

	public void OnBlueChipsToggleValueChanged()
	{
		ChipsSettings.blueChipsEnabled = blueChipsToggle.isOn;
		DeveloperButton.SaveSettings();
	}

	public void OnGreenChipsToggleValueChanged()
	{
		ChipsSettings.greenChipsEnabled = greenChipsToggle.isOn;
		DeveloperButton.SaveSettings();
	}

	public void OnPurpleChipsToggleValueChanged()
	{
		ChipsSettings.purpleChipsEnabled = purpleChipsToggle.isOn;
		DeveloperButton.SaveSettings();
	}

	public void OnRedChipsToggleValueChanged()
	{
		ChipsSettings.redChipsEnabled = redChipsToggle.isOn;
		DeveloperButton.SaveSettings();
	}

	public void OnYellowChipsToggleValueChanged()
	{
		ChipsSettings.yellowChipsEnabled = yellowChipsToggle.isOn;
		DeveloperButton.SaveSettings();
	}

	public void OnRedLightningChipsToggleValueChanged()
	{
		ChipsSettings.redLightningChipsEnabled = redLightningChipsToggle.isOn;
		DeveloperButton.SaveSettings();
	}

	public void OnMusicToggleValueChanged()
	{
		bool musicEnabled = musicToggle.isOn;
		SoundManager.instance.enableMusic(musicEnabled);
		// Enabling music also starts playback, while disabling only calls enableMusic.
		if (musicEnabled)
		{
			SoundManager.instance.playMusic();
		}
	}

	public void OnEffectsToggleValueChanged()
	{
		bool effectsEnabled = effectsToggle.isOn;
		SoundManager.instance.enableEffects(effectsEnabled);
		if (effectsEnabled)
		{
			SoundManager.instance.playEffect(SoundID.clickMenu);
		}
	}

	public void TransformAllUnitsInChese(GameObject chese)
	{
		Race race = Game.instance.battleField.races[1];
		foreach (DynamicUnit item in race.created_units)
		{
			// Every enemy unit in race 1 gets a 5f transformation into the given object.
			item.AddEffect(new TransformationEffect(TransformationKind.chese, chese, 5f, item));
		}
	}

	public void TransformAllUnitsToMouse(GameObject mouse)
	{
		Race race = Game.instance.battleField.races[1];
		foreach (DynamicUnit item in race.created_units)
		{
			// AssassinMage units are left untransformed.
			if (!(item is AssassinMage))
			{
				item.AddEffect(new TransformationEffect(TransformationKind.chese, mouse, 5f, item));
			}
		}
	}

	public void TransformUnitToMouse(GameObject mouse)
	{
		Race race = Game.instance.battleField.races[0];
		// Only the player's first created unit is affected, and only if one exists.
		if (race.created_units.Count > 0)
		{
			DynamicUnit dynamicUnit = race.created_units[0];
			dynamicUnit.AddEffect(new TransformationEffect(TransformationKind.mouse, mouse, 5f, dynamicUnit));
		}
	}

	/// <summary>
	/// The three handlers keep the rule count1 at least 3, count2 above count1 and count3 above
	/// count2. Here count1 is raised to 3 if needed and the others are pushed up to fit, so 5,5,5
	/// becomes 5,6,7. The result goes to the inputs and Game, then is saved.
	/// </summary>
	public void OnBonusCount1InputValueChanged(UpDownInput input)
	{
		int bonusCount1 = bonusCount1Input.value;
		int bonusCount2 = bonusCount2Input.value;
		int bonusCount3 = bonusCount3Input.value;
		if (bonusCount1 < 3)
		{
			bonusCount1 = 3;
		}
		if (bonusCount2 < bonusCount1 + 1)
		{
			bonusCount2 = bonusCount1 + 1;
		}
		if (bonusCount3 < bonusCount2 + 1)
		{
			bonusCount3 = bonusCount2 + 1;
		}
		bonusCount1Input.value = bonusCount1;
		bonusCount2Input.value = bonusCount2;
		bonusCount3Input.value = bonusCount3;
		Game.bonusCount1 = bonusCount1;
		Game.bonusCount2 = bonusCount2;
		Game.bonusCount3 = bonusCount3;
		DeveloperButton.SaveSettings();
	}

	public void OnBonusCount2InputValueChanged(UpDownInput input)
	{
		int bonusCount1 = bonusCount1Input.value;
		int bonusCount2 = bonusCount2Input.value;
		int bonusCount3 = bonusCount3Input.value;
		// Count2 has a floor of 4. Count1 is pulled down below it and count3 is pushed above it,
		// so 3,4,5 with count2 set to 7 becomes 3,7,8.
		if (bonusCount2 < 4)
		{
			bonusCount2 = 4;
		}
		if (bonusCount1 > bonusCount2 - 1)
		{
			bonusCount1 = bonusCount2 - 1;
		}
		if (bonusCount3 < bonusCount2 + 1)
		{
			bonusCount3 = bonusCount2 + 1;
		}
		bonusCount1Input.value = bonusCount1;
		bonusCount2Input.value = bonusCount2;
		bonusCount3Input.value = bonusCount3;
		Game.bonusCount1 = bonusCount1;
		Game.bonusCount2 = bonusCount2;
		Game.bonusCount3 = bonusCount3;
		DeveloperButton.SaveSettings();
	}

	public void OnBonusCount3InputValueChanged(UpDownInput input)
	{
		int bonusCount1 = bonusCount1Input.value;
		int bonusCount2 = bonusCount2Input.value;
		int bonusCount3 = bonusCount3Input.value;
		// Count3 has a floor of 5, and the lower counts are pulled down beneath it. For example,
		// 3,6,8 with count3 set to 5 becomes 3,4,5.
		if (bonusCount3 < 5)
		{
			bonusCount3 = 5;
		}
		if (bonusCount2 > bonusCount3 - 1)
		{
			bonusCount2 = bonusCount3 - 1;
		}
		if (bonusCount1 > bonusCount2 - 1)
		{
			bonusCount1 = bonusCount2 - 1;
		}
		bonusCount1Input.value = bonusCount1;
		bonusCount2Input.value = bonusCount2;
		bonusCount3Input.value = bonusCount3;
		Game.bonusCount1 = bonusCount1;
		Game.bonusCount2 = bonusCount2;
		Game.bonusCount3 = bonusCount3;
		DeveloperButton.SaveSettings();
	}

	public void AddUnit()
	{
		// The resource amount field doubles as the id here. A unit or boss id increments that
		// profile's count, a hero id adds the hero and returns, and any other id logs an error.
		int id = ResourceCountAdds;
		BaseUnitProfile baseUnitProfile = null;
		if (UnitType.isUnit(id))
		{
			baseUnitProfile = Profile.instance.GetUnitById(id);
		}
		else if (UnitType.isBoss(id))
		{
			baseUnitProfile = Profile.instance.GetBossById(id);
		}
		else if (UnitType.isHero(id))
		{
			HeroInfo heroById = Info.GetHeroById(id);
			Profile.instance.AddHero(heroById);
			return;
		}
		if (baseUnitProfile != null)
		{
			baseUnitProfile.count++;
		}
		else
		{
			Debug.LogError("unit profile not found: id = " + id);
		}
	}

	public void CreateBufEffectForAliedUnits(int BufEnumIndex)
	{
		Race race = Game.instance.battleField.races[0];
		int duration = 30;
		foreach (DynamicUnit item in race.created_units)
		{
			// The index is used only for the HasEffect check. Each unit lacking that effect
			// receives a PigLuckEffect with a duration of 30.
			if (!item.HasEffect((ConcreteBufType)BufEnumIndex))
			{
				item.AddEffect(new PigLuckEffect(duration, item, pigLuckEffectPrefab));
			}
		}
	}

	private void createBuff(DynamicUnit unit, ConcreteBufType type)
	{
		// Only PigLuckBuf adds an effect, with a duration of 30; every other case does nothing.
		switch (type)
		{
		case ConcreteBufType.Fright:
			break;
		case ConcreteBufType.ShieldBuf:
			break;
		case ConcreteBufType.StunBuf:
			break;
		case ConcreteBufType.OpenWoundBuf:
			break;
		case ConcreteBufType.BeerBuf:
			break;
		case ConcreteBufType.ChestEffectBuf:
			break;
		case ConcreteBufType.PigLuckBuf:
			unit.AddEffect(new PigLuckEffect(30f, unit, pigLuckEffectPrefab));
			break;
		case ConcreteBufType.HedgehogColorBuf:
			break;
		case ConcreteBufType.PoisonBuf:
			break;
		case ConcreteBufType.Infected:
			break;
		case ConcreteBufType.Paralize:
			break;
		default:
			break;
		}
	}

	public void UnloadAllUnusedAssets()
	{
		Debug.LogWarning("Unload all unused assets");
		Resources.UnloadUnusedAssets();
	}

	public void OnClose()
	{
		base.gameObject.SetActive(value: false);
		// Null-checked because nothing is assigned until DeveloperMenuPanel.Start runs.
		if (OnCloseDevelopWindow != null) OnCloseDevelopWindow();
	}

	public void OnDownloadCms()
	{
		// This handler and the three below it only log a warning.
		Debug.LogWarning("OnDownloadCms hasn't supported");
	}

	public void OnDeleteCachedCms()
	{
		Debug.LogWarning("OnDeleteCachedCms hasn't supported");
	}

	public void OnDownloadLocale()
	{
		Debug.LogWarning("OnDownloadLocale hasn't supported");
	}

	public void OnDeleteCachedLocale()
	{
		Debug.LogWarning("OnDeleteCachedLocale hasn't supported");
	}
}

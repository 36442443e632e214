/*
 * Holds one side of a battle: its guard in Gate, the units it summoned, an optional pet and the
 * opposing race, and it answers target queries against both sides. The public Initialize must run
 * first. It stores the army data, hooks collection removals to OnUnitDelete, preloads prefabs and
 * decides whether a pet is allowed, then builds the guard through GuardCreator. CreateUnit
 * registers each summoned unit in created_units and in battlefield.all_warriors. CreateBoss wraps
 * it in a cage, and CreatePet adds a pet kept outside those lists. Most searches copy a unit list
 * into a shared buffer, filter it and sort it by truncated horizontal distance.
 */
using taltalia.abilities.events;
using taltalia.model;
using taltalia.network.data;
using customCollection;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Race : MonoBehaviour
{
	public GameOverHandler OnLose;

	public CreateEvent OnUnitCreate;

	public DeleteEvent OnUnitDelete;

	public RaceKind type;

	public RaceDirection direction = RaceDirection.Right;

	[HideInInspector]
	public UnitCollection<DynamicUnit> created_units = new UnitCollection<DynamicUnit>();

	[HideInInspector]
	public BaseUnitProfile[] unitProfiles;

	[HideInInspector]
	public GameObject boss;

	private SharedArmy _armydata;

	private List<SharedArenaUnit> _initialInstances;

	private List<AbilityEvent> _initialAbilities;

	private bool _isPassiveMode;

	public BattleField battlefield;

	public Race against_race;

	/// <summary>
	/// Scratch list shared by the search methods. Each search clears and refills it, and results
	/// returned from it are its elements or a ToArray copy.
	/// </summary>
	private List<DynamicUnit> _searchHelperBuffer = new List<DynamicUnit>();

	public GroundUnit Gate;

	private static bool IsPlayingAppearSound;

	public PetProfile currentPet;

	public Pet petObject;

	private bool isPetAlive;

	public bool isPassiveMode
	{
		get
		{
			return this._isPassiveMode;
		}
	}

	public Boss enslavedBoss
	{
		get
		{
			// Returns the first summoned unit that is a Boss, or null when there is none.
			return this.created_units.Find((DynamicUnit bs) => bs is Boss) as Boss;
		}
	}

	public virtual bool IsUnitsUntouchable
	{
		get
		{
			return false;
		}
	}

	public List<BaseUnit> AllRaceUnit
	{
		get
		{
			List<BaseUnit> list = new List<BaseUnit>();
			for (int i = 0; i < this.created_units.Count; i++)
			{
				list.Add(this.created_units[i]);
			}
			// Gate is appended even when it is null, so callers may get a null last element.
			list.Add(this.Gate);
			return list;
		}
	}

	public bool isGateBroken
	{
		get
		{
			// Unity's overloaded equality also treats a destroyed Gate as null.
			return this.Gate == null;
		}
	}

	public virtual bool isPlayer
	{
		get
		{
			return false;
		}
	}

	private void Initialize()
	{
		// The removal hook is attached before anything is created, so every later removal through
		// the collection's removal methods reaches OnUnitDelete.
		this.created_units.OnRemoveUnit = new UnitCollectionEvent(this.OnRemoveUnit);
		this.preloadUnits();
		// This must come last because it reads _initialInstances and may need the prefabs loaded
		// above.
		this.CreateGates();
	}

	public void Initialize(RaceKind raceType, RaceDirection direction, BattleField battlefield, BaseUnitProfile[] unitProfiles, SharedArmy armydata, List<SharedArenaUnit> instances, bool isPassiveMode)
	{
		this.unitProfiles = unitProfiles;
		this.type = raceType;
		this._armydata = armydata;
		this._initialInstances = instances;
		this._isPassiveMode = isPassiveMode;
		this.direction = direction;
		this.battlefield = battlefield;
		this.Initialize();
	}

	public void setInitialAbilities(List<AbilityEvent> abilities)
	{
		this._initialAbilities = abilities;
		// Only the first initial instance is examined. Abilities go to the guard only when it is a
		// hero, and only those whose AttackerID matches that instance's ID. A null ability list
		// passes null through.
		SharedArenaUnit unitDesc = this._initialInstances[0];
		if (UnitType.isHero(unitDesc.TemplateID))
		{
			List<AbilityEvent> startAbilities = (this._initialAbilities == null) ? null : this._initialAbilities.FindAll((AbilityEvent x) => x.AttackerID == unitDesc.ID);
			(this.Gate as Hero).setSummonAbilities(startAbilities);
		}
	}

	public long getUserId()
	{
		return this._armydata.OwnerID;
	}

	private void RaceLose(BaseUnit unit = null)
	{
		if (this.OnLose != null)
		{
			this.OnLose(this);
		}
	}

	public void lose()
	{
		this.RaceLose(null);
	}

	protected virtual void CreateGates()
	{
		// A wrong count is only logged, and the first instance is still used as the guard.
		if (this._initialInstances.Count != 1)
		{
			Debug.LogError("wrong count of initital instances: possible errors with tower/gate or hero/boss id");
		}
		SharedArenaUnit sharedArenaUnit = this._initialInstances[0];
		GuardCreator.createGuard(sharedArenaUnit, this);
		// This relies on createGuard having assigned Gate; the server-side instance ID is what
		// findUnitBuyInstanceId matches against.
		this.Gate.instanceId = sharedArenaUnit.ID;
	}

	public virtual HeroProfile getHeroProfile(int id)
	{
		// The base race has no hero profiles, and subclasses supply them.
		return null;
	}

	public bool HasPet
	{
		get
		{
			return this.isPetAlive;
		}
	}

	public BaseUnitProfile findUnitProfile(int unitId)
	{
		// Returns the first profile with a matching Id, or null.
		return Array.Find<BaseUnitProfile>(this.unitProfiles, (BaseUnitProfile x) => x.Id == unitId);
	}

	public void CreatePet(int petID, int instanceId = 0)
	{
		Debug.LogFormat("CP: id={0}, gate={1}", new object[]
		{
			petID,
			this.Gate != null
		});
		if (this.Gate != null)
		{
			GameObject instance = ObjectLoader.instance.getInstance(ObjectType.unit, petID, base.transform.position, Quaternion.identity);
			this.petObject = instance.GetComponent<Pet>();
			this.petObject.currentRace = this;
			this.petObject.instanceId = instanceId;
			this.petObject.transform.parent = base.transform;
			Vector3 localPosition = instance.transform.localPosition;
			// Local z is the negative count of battlefield warriors. For example, with 4 warriors
			// the pet sits at z = -4.
			localPosition.z = (float)(-(float)this.battlefield.all_warriors.Count);
			instance.transform.localPosition = localPosition;
			this.petObject.InitUnit();
			if (this._isPassiveMode)
			{
				this.petObject.setPassiveMode();
			}
		}
		// The pet counts as alive even when no Gate existed and nothing was spawned, which also
		// stops CreateUnit from requesting it again.
		this.isPetAlive = true;
	}

	public void CreateUnit(SummonedUnitData data, int instanceId = 0, Transform customParent = null)
	{
		if (this.Gate != null)
		{
			int templateID = data.Unit.TemplateID;
			GameObject instance = ObjectLoader.instance.getInstance(ObjectType.unit, templateID, base.transform.position, Quaternion.identity);
			DynamicUnit component = instance.GetComponent<DynamicUnit>();
			component.configureHp((float)data.Unit.HP, (float)data.Unit.MaxHP);
			component.currentRace = this;
			component.instanceId = instanceId;
			// A custom parent, such as a cage's boss container, replaces the race transform when
			// given.
			instance.transform.parent = ((!(customParent != null)) ? base.transform : customParent);
			// This needs an Animator somewhere under the unit, because the adjuster is attached to
			// that Animator's object.
			SortingOrderAdjuster sortingOrderAdjuster = instance.GetComponentInChildren<Animator>().gameObject.AddComponent<SortingOrderAdjuster>();
			sortingOrderAdjuster.blockStartAdjust();
			sortingOrderAdjuster.SetRendOnTop(this.battlefield.gameObject);
			component.setInitialPosition(data.Distance);
			this.battlefield.all_warriors.Add(component);
			this.created_units.Add(component);
			// Summon abilities are set before InitUnit so initialisation sees them.
			component.setSummonAbilities(data.Abilities);
			component.InitUnit();
			if (this._isPassiveMode)
			{
				component.setPassiveMode();
			}
			if (this.OnUnitCreate != null)
			{
				this.OnUnitCreate(component);
			}
			SoundManager.instance.playEffect(SoundID.unitCall);
			// A pet is requested once at least 3 summoned units are alive, a pet is configured and
			// none is alive yet. For example, the third summon triggers the request.
			if (this.currentPet != null && this.created_units.Count >= 3 && !this.isPetAlive)
			{
				Game.instance.requestUnit(this.getUserId(), this.currentPet.Id);
			}
		}
	}

	public void CreateBoss(SummonedUnitData data, int instanceId = 0)
	{
		// The cage is parented without keeping world position, then placed at the race origin.
		GameObject instance = ObjectLoader.instance.getInstance(ObjectType.cage, 0, Vector3.zero, Quaternion.identity);
		instance.transform.SetParent(base.transform, false);
		instance.transform.localPosition = Vector3.zero;
		Vector3 localScale = instance.transform.localScale;
		// Its x scale is multiplied by the direction's numeric value so the cage is oriented by
		// the race's side.
		localScale.x *= (float)((int)this.direction);
		instance.transform.localScale = localScale;
		Cage CageComponent = instance.GetComponent<Cage>();
		// The unit is created only when the cage finishes deploying. The callback captures data
		// and instanceId, spawns the boss under bossContainer, then finds it as the first Boss
		// among the race's units.
		CageComponent.OnCageDeployComplete = new CageEvent(delegate()
		{
			this.CreateUnit(data, instanceId, CageComponent.bossContainer);
			Boss enslavedBoss = this.enslavedBoss;
			if (enslavedBoss != null)
			{
				enslavedBoss.transform.localScale = Vector3.one;
				CageComponent.SetBossToCage(enslavedBoss);
			}
			else
			{
				UnityEngine.Debug.LogError("bos not found");
			}
		});
	}

	public DynamicUnit GetRandomEnemyUnit()
	{
		int count = this.against_race.created_units.Count;
		// Random.Range with ints excludes the upper bound, so every index from 0 to count-1 can be
		// picked.
		return (count != 0) ? this.against_race.created_units[UnityEngine.Random.Range(0, count)] : null;
	}

	public BaseUnit GetNearestEnemyUnit(Vector2 point)
	{
		// This sorts the opposing race's own list in place, so its order changes as a side effect.
		// Distances are truncated to int before Abs, so an offset of 2.6 counts as 2 and units
		// less than one unit apart can tie.
		this.against_race.created_units.Sort((DynamicUnit a, DynamicUnit b) => Mathf.Abs((int)(a.transform.position.x - point.x)) - Mathf.Abs((int)(b.transform.position.x - point.x)));
		if (this.against_race.created_units.Count > 0)
		{
			return this.against_race.created_units[0];
		}
		// With no enemy units, the opposing guard is the target.
		return this.against_race.Gate;
	}

	public void getUnitsInRange<T>(float fromX, float toX, List<T> results) where T : BaseUnit
	{
		float minX = Mathf.Min(fromX, toX);
		float maxX = Mathf.Max(fromX, toX);
		for (int i = 0; i < this.created_units.Count; i++)
		{
			float x = this.created_units[i].transform.position.x;
			// Both bounds are inclusive, and the argument order does not matter. Matches are
			// appended without clearing results.
			if (minX <= x && x <= maxX)
			{
				T t = this.created_units[i] as T;
				if (t != null)
				{
					results.Add(t);
				}
			}
		}
	}

	public BaseUnit GetNearestInjuriedUnit(DynamicUnit unit)
	{
		this._searchHelperBuffer.Clear();
		this._searchHelperBuffer.AddRange(this.created_units);
		List<DynamicUnit> searchHelperBuffer = this._searchHelperBuffer;
		Vector2 point = unit.transform.position;
		// This removes units that are not injured, and the asking unit itself.
		searchHelperBuffer.RemoveAll((DynamicUnit un) => !un.isInjured || un == unit);
		searchHelperBuffer.Sort((DynamicUnit a, DynamicUnit b) => Mathf.Abs((int)(a.transform.position.x - point.x)) - Mathf.Abs((int)(b.transform.position.x - point.x)));
		if (searchHelperBuffer.Count > 0)
		{
			return searchHelperBuffer[0];
		}
		return null;
	}

	public DynamicUnit[] GetAllNearestAliedUnit(Vector3 point, float distance)
	{
		this._searchHelperBuffer.Clear();
		this._searchHelperBuffer.AddRange(this.created_units);
		List<DynamicUnit> searchHelperBuffer = this._searchHelperBuffer;
		searchHelperBuffer.Sort((DynamicUnit a, DynamicUnit b) => Mathf.Abs((int)(a.transform.position.x - point.x)) - Mathf.Abs((int)(b.transform.position.x - point.x)));
		if (searchHelperBuffer.Count > 0)
		{
			// Filtering uses the exact distance, while the sort above used the truncated one. The
			// result may be empty, but null is returned only when the race had no units at all.
			searchHelperBuffer.RemoveAll((DynamicUnit n) => Mathf.Abs(n.transform.position.x - point.x) > distance);
			return searchHelperBuffer.ToArray();
		}
		return null;
	}

	public DynamicUnit[] GetAllEnemiesInRange(Vector3 point, float distance)
	{
		this._searchHelperBuffer.Clear();
		this._searchHelperBuffer.AddRange(this.against_race.created_units);
		List<DynamicUnit> searchHelperBuffer = this._searchHelperBuffer;
		searchHelperBuffer.Sort((DynamicUnit a, DynamicUnit b) => Mathf.Abs((int)(a.transform.position.x - point.x)) - Mathf.Abs((int)(b.transform.position.x - point.x)));
		if (searchHelperBuffer.Count > 0)
		{
			// Same as the allied variant: an empty array is possible after filtering, and null is
			// returned only when the enemy has no units.
			searchHelperBuffer.RemoveAll((DynamicUnit n) => Mathf.Abs(n.transform.position.x - point.x) > distance);
			return searchHelperBuffer.ToArray();
		}
		return null;
	}

	public BaseUnit GetNearestAliedUnit(DynamicUnit unit)
	{
		this._searchHelperBuffer.Clear();
		this._searchHelperBuffer.AddRange(this.created_units);
		List<DynamicUnit> searchHelperBuffer = this._searchHelperBuffer;
		Vector2 point = unit.transform.position;
		// The asking unit is excluded, so a lone unit gets null.
		searchHelperBuffer.Remove(unit);
		searchHelperBuffer.Sort((DynamicUnit a, DynamicUnit b) => Mathf.Abs((int)(a.transform.position.x - point.x)) - Mathf.Abs((int)(b.transform.position.x - point.x)));
		if (searchHelperBuffer.Count > 0)
		{
			return searchHelperBuffer[0];
		}
		return null;
	}

	public BaseUnit GetFrontalEnemy(DynamicUnit unit)
	{
		this._searchHelperBuffer.Clear();
		this._searchHelperBuffer.AddRange(this.against_race.created_units);
		List<DynamicUnit> searchHelperBuffer = this._searchHelperBuffer;
		Vector2 point = unit.transform.position;
		searchHelperBuffer.Remove(unit);
		searchHelperBuffer.RemoveAll((DynamicUnit un) => un == null);
		// For an enemy race whose direction is not Left, enemies with x greater than the unit's
		// are dropped. For Left, enemies with x less than the unit's are dropped. Only enemies at
		// or on the near side of the unit remain.
		searchHelperBuffer.RemoveAll((DynamicUnit un) => (un.currentRace.direction != RaceDirection.Left) ? (unit.transform.position.x - un.transform.position.x < 0f) : (unit.transform.position.x - un.transform.position.x > 0f));
		searchHelperBuffer.Sort((DynamicUnit a, DynamicUnit b) => Mathf.Abs((int)(a.transform.position.x - point.x)) - Mathf.Abs((int)(b.transform.position.x - point.x)));
		if (searchHelperBuffer.Count > 0)
		{
			return searchHelperBuffer[0];
		}
		return this.against_race.Gate;
	}

	public BaseUnit GetFrontalWickEnemy(Vector3 point)
	{
		this._searchHelperBuffer.Clear();
		this._searchHelperBuffer.AddRange(this.against_race.created_units);
		List<DynamicUnit> searchHelperBuffer = this._searchHelperBuffer;
		// This uses the same side filter as GetFrontalEnemy, but relative to a point. The
		// survivors are then ranked by health, not by distance.
		searchHelperBuffer.RemoveAll((DynamicUnit un) => (un.currentRace.direction != RaceDirection.Left) ? (point.x - un.transform.position.x < 0f) : (point.x - un.transform.position.x > 0f));
		if (searchHelperBuffer.Count > 0)
		{
			// Lowest health comes first, and the difference is truncated to int, so health values
			// less than 1 apart compare equal.
			searchHelperBuffer.Sort((DynamicUnit a, DynamicUnit b) => (int)(a.Health - b.Health));
			return searchHelperBuffer[0];
		}
		return this.against_race.Gate;
	}

	public BaseUnit findUnitBuyInstanceId(int instanceId)
	{
		// Summoned units are searched first, then the pet, then the guard. If nothing matches,
		// this returns null.
		DynamicUnit dynamicUnit = this.created_units.Find((DynamicUnit x) => x.instanceId == instanceId);
		if (dynamicUnit != null)
		{
			return dynamicUnit;
		}
		if (this.petObject && instanceId == this.petObject.instanceId)
		{
			return this.petObject;
		}
		if (instanceId == this.Gate.instanceId)
		{
			return this.Gate;
		}
		return dynamicUnit;
	}

	public BaseUnit findUnitByEffect(ConcreteBufType type)
	{
		foreach (DynamicUnit dynamicUnit in this.created_units)
		{
			// This returns the first unit in list order whose effect is present and still has time
			// left.
			if (dynamicUnit.HasEffect(type) && dynamicUnit.GetEffect(type).timeLeft > 0f)
			{
				return dynamicUnit;
			}
		}
		return null;
	}

	public BaseUnit findUnitByEffect(int bufId)
	{
		foreach (DynamicUnit dynamicUnit in this.created_units)
		{
			if (dynamicUnit.HasEffect(bufId) && dynamicUnit.GetEffect(bufId).timeLeft > 0f)
			{
				return dynamicUnit;
			}
		}
		return null;
	}

	private void preloadUnits()
	{
		for (int i = 0; i < this.unitProfiles.Length; i++)
		{
			// The loaded prefab is discarded here; only the getPrefab calls are made.
			GameObject gameObject = (GameObject)ObjectLoader.instance.getPrefab(ObjectType.unit, this.unitProfiles[i].Id);
		}
		// A pet is only considered with exactly 5 unit profiles.
		if (this.unitProfiles.Length != 5)
		{
			return;
		}
		bool petAllowed = true;
		RaceKind race = this.unitProfiles[0].Race;
		// Every profile must share the first one's race, and profiles from index 1 onward must
		// have a nonzero count. For example, a single profile of another race disables the pet.
		for (int j = 1; j < this.unitProfiles.Length; j++)
		{
			if (race != this.unitProfiles[j].Race || this.unitProfiles[j].count == 0)
			{
				petAllowed = false;
				break;
			}
		}
		if (petAllowed)
		{
			this.currentPet = Profile.instance.GetPetByRace(race);
			if (this.currentPet != null)
			{
				GameObject petPrefab = (GameObject)ObjectLoader.instance.getPrefab(ObjectType.unit, this.currentPet.Id);
			}
		}
	}

	private void OnRemoveUnit(UnitCollectionChangeData data)
	{
		if (this.OnUnitDelete != null)
		{
			// This forwards the removal details to listeners on the race.
			this.OnUnitDelete(data.unitInstanceID, data.unitTemplateID, data.additionalData);
		}
	}
}

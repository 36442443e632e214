/*
 * Builds the guard object that stands for a race's base on the battlefield. The unit description's
 * template ID picks a tower, a hero, gates or a boss. createGuard is the entry point, and each
 * private builder loads or instantiates the object, stores it in owner.Gate and points its
 * currentRace back at the owner. The builders all write to the same owner.Gate field, and
 * createGuard then sets hit points on whatever Gate holds afterwards.
 */
using System;
using UnityEngine;

public static class GuardCreator
{
	public static void createGuard(taltalia.model.SharedArenaUnit unitDesc, Race owner)
	{
		// The checks run in this order and the first match wins, so a template ID accepted by more
		// than one check is built as the earliest type.
		if (UnitType.isTower(unitDesc.TemplateID))
		{
			createTower(unitDesc, owner);
		}
		else if (UnitType.isHero(unitDesc.TemplateID))
		{
			createHero(unitDesc, owner);
		}
		else if (UnitType.isGates(unitDesc.TemplateID))
		{
			createGates(unitDesc, owner);
		}
		else if (UnitType.isBoss(unitDesc.TemplateID))
		{
			createBoss(unitDesc, owner);
		}
		else
		{
			Debug.LogErrorFormat("unknown guard type {0} for userId {1}", new object[]
			{
				unitDesc.TemplateID,
				owner.getUserId()
			});
		}
		// This runs after every branch, so the new guard gets HP and MaxHP from the description.
		// When no guard was built, it applies to whatever Gate already held.
		if (owner.Gate != null)
		{
			owner.Gate.configureHp((float)unitDesc.HP, (float)unitDesc.MaxHP);
		}
	}

	private static void createHero(taltalia.model.SharedArenaUnit unitDesc, Race owner)
	{
		Debug.Log("createHero: " + unitDesc.TemplateID);
		// Any existing guard and its health display are hidden before the hero takes over the Gate
		// field.
		if (owner.Gate != null)
		{
			owner.Gate.gameObject.SetActive(false);
			owner.Gate.healthAnchor.gameObject.SetActive(false);
		}
		// The prefab is chosen by the profile's kind, not by the template ID, while the template
		// ID is still stored as the unit's id below.
		HeroProfile heroProfile = owner.getHeroProfile(unitDesc.TemplateID);
		int heroKind = (int)heroProfile.info.kind;
		GameObject instance = ObjectLoader.instance.getInstance(ObjectType.unit, heroKind, owner.transform.position, Quaternion.identity);
		DynamicUnit component = instance.GetComponent<DynamicUnit>();
		component.id = unitDesc.TemplateID;
		instance.transform.parent = owner.transform;
		owner.Gate = component;
		// currentRace is set before InitUnit so that initialisation can see the owning race.
		owner.Gate.currentRace = owner;
		component.InitUnit();
		if (owner.isPassiveMode)
		{
			component.setPassiveMode();
		}
	}

	private static void createBoss(taltalia.model.SharedArenaUnit unitDesc, Race owner)
	{
		Debug.Log("createBoss: " + unitDesc.TemplateID);
		GameObject instance = ObjectLoader.instance.getInstance(ObjectType.unit, unitDesc.TemplateID, owner.transform.position, Quaternion.identity);
		DynamicUnit component = instance.GetComponent<DynamicUnit>();
		instance.transform.parent = owner.transform;
		// This keeps the boss's local x and y under the race and sets its local z to
		// Vector3.one.z, which is 1.
		Vector3 localPosition = instance.transform.localPosition;
		localPosition.z = Vector3.one.z;
		instance.transform.localPosition = localPosition;
		owner.Gate = component;
		owner.Gate.currentRace = owner;
		component.InitUnit();
		if (owner.isPassiveMode)
		{
			component.setPassiveMode();
		}
	}

	private static void createTower(taltalia.model.SharedArenaUnit unitDesc, Race owner)
	{
		Debug.Log("createTower: " + unitDesc.TemplateID);
		// The tower prefab is chosen by the numeric value of the current game type. The local
		// offset is read here, before reparenting, so the prefab's own x offset can be reapplied
		// below.
		GameObject instance = ObjectLoader.instance.getInstance(ObjectType.tower, (int)Profile.instance.GameType);
		Vector3 localPosition = instance.transform.localPosition;
		Transform transform = instance.transform.FindChild(Profile.instance.GameType.ToString());
		// This removes randomly chosen variants until one child remains. For example, with 3
		// children two are destroyed. DestroyImmediate is needed because childCount must drop
		// inside the loop, and a deferred Destroy would leave the count unchanged.
		while (transform.transform.childCount > 1)
		{
			int index = UnityEngine.Random.Range(0, transform.transform.childCount);
			UnityEngine.Object.DestroyImmediate(transform.transform.GetChild(index).gameObject);
		}
		owner.Gate = instance.GetComponent<GroundUnit>();
		owner.Gate.currentRace = owner;
		owner.Gate.InitUnit();
		instance.transform.SetParent(owner.transform);
		// This scales the prefab's x offset by the numeric value of the guard's direction, so the
		// tower is placed according to the side it faces.
		localPosition.x *= (int)owner.Gate.getDirection();
		instance.transform.localPosition = localPosition;
	}

	private static void createGates(taltalia.model.SharedArenaUnit unitDesc, Race owner)
	{
		Debug.Log("createGates: " + unitDesc.TemplateID);
		UnityEngine.Object original = GateManager.instance.LoadGate(unitDesc.TemplateID);
		GameObject gameObject = UnityEngine.Object.Instantiate(original) as GameObject;
		owner.Gate = gameObject.GetComponent<GroundUnit>();
		owner.Gate.currentRace = owner;
		gameObject.transform.SetParent(owner.transform);
		// The gates sit exactly at the race's origin.
		gameObject.transform.localPosition = Vector3.zero;
	}
}

/*
 * Spawns and tracks enemy units and buoys around the player's ship. Init stores the ship, preloads
 * every unit prefab and creates the unit and stat schedulers, so it must run before FixedUpdate.
 * Each fixed step feeds the ship's distance to both schedulers, which call back here to
 * instantiate units or buoys under this transform. Everything stops after notifyGameOver. It also
 * filters targetable units and finds the one with the smallest x.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyS : MonoBehaviour
{
	public const int entetiesViewCount = 4;

    [HideInInspector]
    public List<Entity> currentEntitiesList = new List<Entity>();

    private Ship _playersShip;

    private Entity[] entities;

    private UnitScheduller _unitScheduller;
    private StatsScheduller _statsScheduller;

    private bool _isGameOver;

    public List<Entity> UnitsInTheZone
    {
        // Returns a fresh filtered copy each time it is read; currentEntitiesList itself is left
        // unchanged.
        get { return EliminateUnnecessaryUnit(currentEntitiesList); }
    }

    public void Init(ShipBattleField battleField, Ship playersShip, UnitSchedulledHandler onUnitSchedulled)
    {
		_playersShip = playersShip;
        preloadUnits();
        // Keeps 5 ids queued ahead. onUnitSchedulled hears each id when it is queued, while actual
        // creation comes through OnUnitCreateHandler.
        _unitScheduller = new UnitScheduller(Info.seaUnits, 5, onUnitSchedulled, new UnitSchedulledHandler(OnUnitCreateHandler));
        _statsScheduller = new StatsScheduller(new StatSchedulledHandler(OnStatEventHandler));
    }

    private void preloadUnits()
    {
        for (int i = 0; i < Info.seaUnits.Length; i++)
        {
            ObjectLoader.instance.getPrefab(ObjectType.unit, Info.seaUnits[i].id);
        }
    }

    private void OnUnitCreateHandler(int unitId)
    {
        InstatiateEntity(unitId);
    }

    private void OnStatEventHandler(int buoyId, int distance, long userId)
    {
        InstatiateStatEntity(buoyId, distance, userId);
    }

    public void ForceInstantiateEntity(int newUnitId)
    {
        InstatiateEntity(newUnitId);
    }

    private void InstatiateEntity(int newUnitId)
    {
        GameObject obj = (GameObject)ObjectLoader.instance.getPrefab(ObjectType.unit, newUnitId);

        // Spawns at this object's x, with the prefab's own y added as an offset and z fixed at 2.
        Vector3 point = transform.position;
        point.y += obj.transform.position.y;
        point.z = 2;

		GameObject instance = ObjectLoader.instance.getInstance(ObjectType.unit, newUnitId, point, obj.transform.rotation);
        var entity = instance.GetComponent<Entity>();
        instance.transform.parent = transform;
        // The entity is added to the list before Init, so it is already tracked when Init runs.
        currentEntitiesList.Add(entity);
        entity.Init(this, _playersShip);
    }

    private void InstatiateStatEntity(int buoyId, int distance, long userId)
    {
        GameObject obj = (GameObject)ObjectLoader.instance.getPrefab(ObjectType.buoy, buoyId);

        Vector3 point = transform.position;
        point.y += obj.transform.position.y;
        // Buoys spawn 3 units further along x than units do, at the same z.
        point.x += 3f;
        point.z = 2f;

        GameObject instance = ObjectLoader.instance.getInstance(ObjectType.buoy, buoyId, point, obj.transform.rotation);
        instance.transform.parent = transform;

        BuoyEntity buoy = instance.GetComponent<BuoyEntity>();
        // The buoy prefab is expected to carry both BuoyEntity and BuoyWithDistance.
        buoy.Init(_playersShip);

        BuoyWithDistance bounce = instance.GetComponent<BuoyWithDistance>();
        bounce.init(distance, userId);
    }

	void FixedUpdate()
	{
        if (_isGameOver)
        {
            return;
        }

        // While the Freezing boost is active no new units spawn, but buoys still do, because the
        // stat scheduler runs regardless.
        if (!Profile.instance.IsBoostActive(SeaBoostKind.Freezing))
        {
            _unitScheduller.setDistance(_playersShip.distance);
        }
        _statsScheduller.setDistance(_playersShip.distance);
	}

    public void notifyGameOver()
    {
        _isGameOver = true;
        // Only units in currentEntitiesList are notified; buoys are not tracked here.
        foreach (Entity unit in currentEntitiesList)
        {
            unit.notifyGameOver();
        }
    }

    public void freezeAndSlowAll(float duration, float slowingRate)
    {
        // Slows every tracked unit, including ones behind the ballista or invulnerable.
        for (var i = 0; i < currentEntitiesList.Count; i++)
        {
            currentEntitiesList[i].Slow(duration, slowingRate);
        }
    }

    List<Entity> EliminateUnnecessaryUnit(List<Entity> unitList)
    {
        List<Entity> toRemove = new List<Entity>(unitList);
        // Drops units whose x is behind the ballista and units that cannot be damaged.
        toRemove.RemoveAll(unit => 
                           unit.transform.position.x < _playersShip.balista.transform.position.x
                           || unit.isInvulnerability);
        return toRemove;
    }

    public Entity getNearestEnemy()
    {
        float absMin = float.MaxValue;
        Entity nearest = null;

        int count = UnitsInTheZone.Count;
        for (int i = 0; i < count; i++)
        {
            Entity current = UnitsInTheZone[i];
            // Nearest here means the smallest x among targetable units, not the distance to the
            // ship; with none in the zone the result is null.
            float distance = current.transform.position.x;
            
            if (distance < absMin)
            {
                absMin = distance;
                nearest = current;
            }
        }
        return nearest;
    }
}

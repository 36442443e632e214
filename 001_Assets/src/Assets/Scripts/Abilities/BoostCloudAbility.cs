/*
 * Lets a unit, when another allied unit is within its attack distance along x, request an ability
 * on every ally near the cloud anchor, play a "Special" animation and then spawn a cloud. OnUnitAI
 * gathers targets and sends the request. OnExecution stores the cloud lifetime and starts the
 * animation. OnSpecialPlay creates the cloud when that animation ends. The _isPlaySpecial flag and
 * the _cloudObject reference keep a second request from being sent while one is pending or a cloud
 * still exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using taltalia.model;
using taltalia.abilities.events;

public class BoostCloudAbility : UnitAbility
{
    /// <summary>
    /// Used both as the search radius around the anchor and as the cloud's scale, so the visual
    /// size follows the area searched.
    /// </summary>
    const float CLOUD_RADIUS = 2.0f;

    bool _isPlaySpecial;
    float _cloudLifeTime;

    GameObject _cloudObject;

    public Transform cloudAnchor;

    List<SharedUnitTarget> _targets = new List<SharedUnitTarget>();

    protected override void OnInitialize()
    {
        base.OnInitialize();

        unit.SetCustomState("Special", OnSpecialPlay);
        unit.OnUnitAI += OnUnitAI;
    }

    void OnUnitAI()
    {
        // Проверка на наличие ближайшего союзника
        if (unit.currentRace.created_units.Find(un => un.id != unit.id))
        {
            BaseUnit otherAllied = unit.currentRace.GetNearestAliedUnit(unit);
            if (otherAllied && !_isPlaySpecial && !_cloudObject)
            {
                // Only horizontal distance is compared. Random.Range with ints returns 0 to 99, so
                // a Chance of 30 passes on 31 of 100 values.
                if (Mathf.Abs(otherAllied.transform.position.x - unit.transform.position.x) <= unit.UnitAttackDistance
                    && UnityEngine.Random.Range(0, 100) <= ability.Chance)
                    {
                        _targets.Clear();
                        detectAffectedUnits(_targets);
                        if (_targets.Count > 0)
                        {
                            // Set before sending, so later AI ticks skip requesting until the
                            // cloud's destroy callback clears it.
                            _isPlaySpecial = true;
                            SendRequestAbility(_targets, true, 0);
                        }
			        }
                }
			
		}
	}
	
    void detectAffectedUnits(List<SharedUnitTarget> targets)
    {
        // The search is centred on the cloud anchor, not on the unit itself.
        DynamicUnit[] units = unit.currentRace.GetAllNearestAliedUnit(cloudAnchor.position, CLOUD_RADIUS);
        if (units != null && units.Length > 0)
        {
            for (int u = 0; u < units.Length; ++u)
            {
                targets.Add(makeAbilityTarget(unit, units[u]));
            }
        }
    }

    protected override void OnExecution(AbilityEvent a)
    {
        // Only the first target's effect seconds become the cloud lifetime, so Targets must hold
        // at least one entry here.
        _cloudLifeTime = a.Targets[0].Effect.Seconds;
        unit.addChangeStateCommand(UnitState.idleWithoutRun, false);
        unit.PlayCustomState("Special");
    }

    void OnSpecialPlay(AnimatorEventType type)
    {
        if (type == AnimatorEventType.end)
        {
            _cloudObject = GameObject.Instantiate(abilityPrefab);
            _cloudObject.transform.SetParent(cloudAnchor);
            _cloudObject.transform.localPosition = Vector3.zero;
            _cloudObject.transform.localScale = Vector3.one * CLOUD_RADIUS;
            // Init detaches the cloud from the anchor. Its callback clears the guard, returns the
            // unit to idle and re-enables attacks.
            _cloudObject.GetComponent<BoostCloud>().Init(_cloudLifeTime, () =>
                {
                    _isPlaySpecial = false;
                    unit.addChangeStateCommand(UnitState.idle, false);
                    unit.enableAttack();
                });
        }
    }
}

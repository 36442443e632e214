/*
 * Boss ability that sends one ability request targeting every unit the opposing race has created,
 * but only while the boss has no queued commands. On execution the boss enters the Stone state and
 * hides its health bar. The ability lasts for the first target's effect seconds, and ending it
 * shows the bar again and resets the boss.
 */
using System.Collections;
using System.Collections.Generic;
using taltalia;
using taltalia.abilities.events;
using taltalia.model;
using UnityEngine;

/// <summary>
/// Каменная кожа
/// </summary>
public class StonedSkinAbility : BossAbility
{
    public StonedSkinAbility()
        : base()
    {

    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        isCanBeSynchronized = false;
    }

    protected override void OnEndAbility(AbilityEvent aEvent)
    {
        base.OnEndAbility(aEvent);
        // Shows the health bar hidden in OnExecution; the following line resets the boss, so unit
        // must be a Boss.
        unit.healthAnchor.gameObject.SetActive(true);
        (unit as Boss).resetBoss();
    }

    protected override void requestAbility()
    {
        // isRequested stops a repeat request once one is sent; with no enemy units, nothing is
        // sent.
        if (!unit.hasCommands() && !isRequested && unit.currentRace.against_race.created_units.Count > 0)
        {
            //делаем задачу застуна всех созданных юнитов противника
            List<SharedUnitTarget> targets = new List<SharedUnitTarget>();
            // foreach casts each created unit to DynamicUnit, and only its instanceId goes into
            // the target.
            foreach (DynamicUnit v in unit.currentRace.against_race.created_units)
            {
                targets.Add(new SharedUnitTarget()
                    {
                        ID = v.instanceId,
                    });
            }

            SendRequestAbility(targets, false, 0);
            isRequested = true;
        }
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
        base.OnExecution(aEvent);
        unit.PlayCustomState("Stone");
        unit.healthAnchor.gameObject.SetActive(false);
    }

    public override int GetAbilityID()
    {
        return 11201;
    }

    protected override IEnumerator AbilityTimeTracer(AbilityEvent aEvent)
    {
        // With no targets the coroutine ends at once and adds no wait.
        if (aEvent.Targets != null && aEvent.Targets.Count > 0)
            yield return new WaitForSeconds(aEvent.Targets[0].Effect.Seconds);
    }
}

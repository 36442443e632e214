/*
 * Boss ability that hides the boss for a server-given time. It requests itself as the only target.
 * On execution it plays HideStart and marks the unit ignored. When the ability ends, it clears
 * that flag and resets the boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using taltalia.abilities.events;
using taltalia.model;

public class HideInBeardAbility : BossAbility
{
    private DynamicUnit currentOpponent;

    public HideInBeardAbility() : base()
    {}

    protected override void OnInitialize()
    {
        base.OnInitialize();
        isCanBeSynchronized = false;
      }

    /// <summary>
    /// Sends at most one request while isRequested stays set, and only when the unit has no queued
    /// commands.
    /// </summary>
    protected override void requestAbility()
    {
        if (!unit.hasCommands() && !isRequested)
        {
            var targs = new List<SharedUnitTarget>();
            targs.Add(new SharedUnitTarget { ID = unit.instanceId });
            SendRequestAbility(targs);

            isRequested = true;
        }
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
        base.OnExecution(aEvent);
        unit.PlayCustomState("HideStart");
        unit.isIgnored = true;
    }

    protected override void OnEndAbility(AbilityEvent aEvent)
    {
        base.OnEndAbility(aEvent);
        unit.isIgnored = false;
        (unit as Boss).resetBoss();
    }


    /// <summary>
    /// Waits the first target's Effect.Seconds. With no targets the coroutine finishes at once.
    /// </summary>
    protected override IEnumerator AbilityTimeTracer(AbilityEvent aEvent)
    {
        if (aEvent.Targets != null && aEvent.Targets.Count > 0)
        {
            yield return new WaitForSeconds(aEvent.Targets[0].Effect.Seconds);
        }

    }

    public override int GetAbilityID()
    {
        return 11203;
    }
}

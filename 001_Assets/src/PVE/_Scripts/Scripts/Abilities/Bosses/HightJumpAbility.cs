/*
 * Boss jump that targets every unit of the opposing race. The health values returned for those
 * targets are applied only when the jump animation ends. OnInitialize registers the JumpAbility
 * animator callback, and OnTerminateDisable removes it. OnExecution stores the event's targets and
 * starts the animation. OnJump then shakes the battlefield on the custom event. On the end event
 * it deactivates the ability and writes each stored HP.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.abilities.events;
using taltalia.model;
using taltalia.abilities;

public class HightJumpAbility : BossAbility
{
    private List<UnitStatus> requestedTargets = new List<UnitStatus>();
    public HightJumpAbility() : base()
    {}

    protected override void OnInitialize()
    {
        base.OnInitialize();
        unit.SetCustomState("JumpAbility", OnJump);
        isCanBeSynchronized = false;
    }

    /// <summary>
    /// Health is applied here, not in OnExecution, so damage shows when the landing animation
    /// finishes.
    /// </summary>
    private void OnJump(AnimatorEventType type)
    {
        if (type == AnimatorEventType.custom)
        {
       		Game.instance.battleField.StartShake(0.19f,0.5f);
        }

        if (type == AnimatorEventType.end)
        {   
            isActive = false;
            if (requestedTargets.Count > 0)
            {
                foreach (var target in requestedTargets)
                {
                    setUnitHealthChecked(target.ID,(float)target.HP);
                }
            }
        }
    }
    protected override void OnTerminateDisable()
    {
        unit.DeleteCustomState(OnJump);
    }

    /// <summary>
    /// No request is sent while the opposing race has no created units, which avoids an empty
    /// target list.
    /// </summary>
    protected override void requestAbility()
    {
        if (!unit.hasCommands() && !isRequested && unit.currentRace.against_race.created_units.Count > 0)
        {
            var targs = new List<SharedUnitTarget>();
            foreach (var target in unit.currentRace.against_race.created_units)
            {
                targs.Add(new SharedUnitTarget { ID = target.instanceId });
            }

            SendRequestAbility(targs);

            isRequested = true;
        }
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
        base.OnExecution(aEvent);
        // Replaces the request-time list with the statuses carried by the event, including their
        // HP.
        requestedTargets = aEvent.Targets;
        unit.PlayCustomState("JumpAbility");
    }

    public override int GetAbilityID()
    {
        return 11200;
    }

}

/*
 * Makes the unit hold an attack pose. The attack-preview handler, when no commands are queued and
 * the chance roll passes, returns an ability request that targets the unit itself. Execution sets
 * the animator "Attack" flag and the entrance state. While the "attack_idle" state updates with no
 * detected enemy, the flag is cleared and the unit returns to running with attacks re-enabled.
 */
using UnityEngine;

using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.model;

public class CaterpillarShieldAbility : UnitAbility
{


    protected override void OnExecution(AbilityEvent aEvent)
    {
        Debug.LogError("Execution of caterpillar ability");
        unit.setAnimatorFlag("Attack", true);
        unit.setState(UnitState.entrance);
    }

    

    protected override void OnInitialize()
    {
        base.OnInitialize();
        unit.OnAttackPreview += OnAttackPreview;
        unit.SetCustomState("attack_idle", OnAttackIdle);

    }

    void OnAttackIdle(AnimatorEventType type)
    {
        if (type == AnimatorEventType.update)
        {
            // Checked on every update of attack_idle, so the pose ends on the first frame without
            // a detected enemy.
            if (!unit.detectedEnemy)
            {
                unit.setAnimatorFlag("Attack", false);
                unit.setState(UnitState.run);
                unit.enableAttack();
            }
        }
    }

    DynamicUnitCommand OnAttackPreview(int targetInstanceID)
    {
        if (!unit.hasCommands() && UnityEngine.Random.Range(0, 100) <= ability.Chance)
        {
            int abilityId = this.abilityId;
            List<SharedUnitTarget> targets = new List<SharedUnitTarget>();
            // The only target is the caster's own instance id.
            targets.Add(new SharedUnitTarget() { ID = unit.instanceId });
            return new DynamicUnitCommandRequestAbility(abilityId, targets);
        }
        return null;
    }
}

/*
 * Lets a unit pick a random enemy, stop it, and play a "SpecialStart", "SpecialIdle", "SpecialEnd"
 * sequence during which a hands prefab is spawned at the enemy's position. OnUnitAI requests the
 * ability when no commands are queued, the chance roll passes and no call is running. OnExecution
 * resolves the target by instance id and starts the sequence. OnEndAbility releases the enemy and
 * triggers the hands' "End" animation. isAbilityInProgress is the shared guard: set on request,
 * cleared when the target is missing or when the hands' animator reports its end.
 */
using System.Collections.Generic;

using UnityEngine;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class CallAbility : UnitAbility
{
    GameObject hands;
    DynamicUnit currentRandomUnit;

    bool isAbilityInProgress = false;

    protected override void OnInitialize()
    {
        base.OnInitialize();

        unit.SetCustomState("SpecialStart", OnSpecialStart);
        unit.SetCustomState("SpecialIdle", OnSpecialIdle);
        unit.SetCustomState("SpecialEnd", OnSpecialEnd);
        unit.OnUnitAI += OnUnitAI;
    }

    void OnUnitAI()
    {
        // Integer roll 0 to 99, so a Chance of 50 passes on 51 of 100 values.
        if (!unit.hasCommands() && UnityEngine.Random.Range(0, 100) <= ability.Chance && !isAbilityInProgress)
            requestAbility();
    }

    protected override void requestAbility()
    {
        DynamicUnit randomUnit = unit.currentRace.GetRandomEnemyUnit();
        if (randomUnit)
        {
            // Set before the request goes out so AI ticks during the wait do not send a second
            // one.
            isAbilityInProgress = true;
            List<SharedUnitTarget> targets = new List<SharedUnitTarget>();
            targets.Add(makeAbilityTarget(unit, randomUnit));
            SendRequestAbility(targets, true);
        }
    }

    protected override void OnExecution(AbilityEvent a)
    {
        UnitStatus target = a.Targets[0];
        // The target may be gone by execution time; the guard is then reset so the AI can try
        // again.
        currentRandomUnit = (DynamicUnit)Game.instance.findUnitBuyInstanceId(target.ID);
        if (currentRandomUnit)
        {
            currentRandomUnit.stopUnit();
            unit.setState(UnitState.entrance);
            unit.PlayCustomState("SpecialStart");
        }
        else
        {
            isAbilityInProgress = false;
        }
    }

    /// <summary>
    /// Also called with a null event from OnSpecialIdle, so aEvent is not read here.
    /// </summary>
    protected override void OnEndAbility(AbilityEvent aEvent)
    {
        if (currentRandomUnit)
        {
            currentRandomUnit.resetUnit();
        }
        if (hands)
        {
            // The "End" trigger is sent, and SpecialEnd played, only when hands were spawned and
            // carry an animator.
            Animator animator = hands.GetComponentInChildren<Animator>();
            if (animator)
            {
                animator.SetTrigger("End");
                unit.PlayCustomState("SpecialEnd");
            }
        }
    }

    void OnSpecialStart(AnimatorEventType type)
    {
        // Hands spawn on the custom animation event, and only if the target still exists.
        // Otherwise the sequence skips to SpecialEnd.
        if (type == AnimatorEventType.custom)
        {
            if (!currentRandomUnit)
            {
                isAbilityInProgress = false;
                unit.PlayCustomState("SpecialEnd");
                return;
            }
            hands = GameObject.Instantiate(abilityPrefab);
            Debug.LogError(currentRandomUnit.transform.position);
            hands.transform.position = currentRandomUnit.transform.position;

            Animator animator = hands.GetComponentInChildren<Animator>();
            if (animator)
            {
                EffectController ctrl = animator.GetBehaviour<EffectController>();
                if (ctrl)
                {
                    // The hands object is destroyed and the guard cleared when its
                    // EffectController reports leaving an exit or death state.
                    ctrl.OnEnd = tp =>
                    {
                        if (tp == AnimatorEventType.end)
                        {
                            GameObject.Destroy(hands);
                            isAbilityInProgress = false;
                        }
                    };
                }
            }
        }
    }

    void OnSpecialIdle(AnimatorEventType type)
    {
        if (type == AnimatorEventType.update)
        {
            // Проверяем не был ли юнит убит во время ожинания
            if (!currentRandomUnit)
                OnEndAbility(null); // завершаем способность
        }
    }

    void OnSpecialEnd(AnimatorEventType type)
    {
        // Returns the unit to running and re-enables attacks once the end animation finishes.
        if (type == AnimatorEventType.end)
        {
            unit.setState(UnitState.run);
            unit.enableAttack();
        }
    }
}

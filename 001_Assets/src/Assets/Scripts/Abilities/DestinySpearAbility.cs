/*
 * Throws spears at enemies between the unit's attack reach and the enemy gate. OnUnitAI, while the
 * unit is normal or running and the ability is idle, rolls the chance, collects targets and sends
 * a request, moving a small state machine to waiting. OnExecution moves it to processing and
 * starts a coroutine that registers a "Special" animation callback and applies each target's HP on
 * custom events. Any targets left are applied when the animation ends. Once every target is
 * applied, the callback is removed, attacks are re-enabled and the state returns to normal.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class DestinySpearAbility : UnitAbility
{
    /// <summary>
    /// Waiting blocks new requests until OnExecution switches to processing, and processing returns
    /// to normal at the end of the coroutine.
    /// </summary>
    const int STATE_NORMAL = 0, STATE_WAIT_FOR_ABILITY_COMMAND = 1, STATE_PROCESS_ABILITY = 2;
    /// <summary>
    /// Minimum number of targets; the list is padded up to this length but never trimmed.
    /// </summary>
    const int SPEARS_TO_THROW = 3;

    int _state;

    List<DynamicUnit> _enemies = new List<DynamicUnit>();
    List<SharedUnitTarget> _targets = new List<SharedUnitTarget>();

    protected override void OnInitialize()
    {
        base.OnInitialize();
        unit.OnUnitAI += OnUnitAI;
    }

    void OnUnitAI()
    {
        if (unit.state == UnitState.normal || unit.state == UnitState.run)
        {
            switch (_state)
            {
                case STATE_NORMAL:
                    {
                        if (Random.Range(0, 100) <= ability.Chance)
                        {
                            detectTargets(_targets);

                            if (_targets.Count > 0)
                            {
                                _state = STATE_WAIT_FOR_ABILITY_COMMAND;
                                SendRequestAbility(_targets);
                            }
                        }
                        break;
                    }

                case STATE_WAIT_FOR_ABILITY_COMMAND:
                    break;

                case STATE_PROCESS_ABILITY:
                    break;
            }
        }
    }

    void detectTargets(List<SharedUnitTarget> targets)
    {
        targets.Clear();

        // Example: at x 5 with direction 1 and attack distance 2, begin is 7, and the range ends
        // at the opposing gate's x.
        float begin = transform.position.x + (int)unit.currentRace.direction * unit.UnitAttackDistance;
        float end = unit.currentRace.against_race.Gate.transform.position.x;
        _enemies.Clear();
        unit.currentRace.against_race.getUnitsInRange(begin, end, _enemies);

        if(_enemies.Count > 0)
        {
            for (int i = 0; i < _enemies.Count; ++i)
            {
                targets.Add(makeAbilityTarget(unit, _enemies[i]));
            }
            // Если юнитов меньше, чем нужно, то в список добавляем последнего юнита
            // до тех пор, пока порядковый номер выбранного юнита не будет соответствовать числу
            while (targets.Count < SPEARS_TO_THROW)
            {
                // Example: enemies A and B give A, B, B; one enemy gives it three times. More than
                // three enemies are all kept.
                targets.Add(targets[targets.Count - 1]);
            }
        }
    }

    protected override void OnExecution(AbilityEvent a)
    {
        _state = STATE_PROCESS_ABILITY;
        unit.setState(UnitState.idle);
        StartCoroutine(processAbility(a));
    }

    IEnumerator processAbility(AbilityEvent a)
    {
        int spearCount = 0;
        // One spear per target, padded duplicates included.
        int maxSpearCount = a.Targets.Count;

        spearCount = 0;
        UnitAnimatorEvent callback = type =>
        {
            switch (type)
            {
                case AnimatorEventType.start:
                    {
                        // Resets the index if the Special state is entered again, so targets are
                        // applied from the start.
                        spearCount = 0;
                        break;
                    }
                case AnimatorEventType.custom:
                    {
                        // Each custom event in the animation applies the next target's HP from the
                        // event.
                        UnitStatus target = a.Targets[spearCount];
                        setUnitHealthChecked(target.ID, (float)target.HP);
                        ++spearCount;
                        break;
                    }
                case AnimatorEventType.end:
                    {
                        // Applies every target the custom events did not reach, so the coroutine
                        // loop can finish.
                        while (spearCount < maxSpearCount)
                        {
                            UnitStatus target = a.Targets[spearCount];
                            setUnitHealthChecked(target.ID, (float)target.HP);
                            ++spearCount;
                        }
                        break;
                    }
            }
        };

        unit.SetCustomState("Special", callback);
        unit.PlayCustomState("Special");

        // Polls once per frame until all targets are applied.
        while(spearCount < maxSpearCount)
        {
            yield return null;
        }

        // Removal needs the same delegate instance that was registered above.
        unit.DeleteCustomState(callback);
        unit.enableAttack();
        _state = STATE_NORMAL;
    }
}

/*
 * Makes a unit walk, undetectable and ignored, until it crosses a chosen cave x position. It then
 * becomes targetable, stands idle, hides its body and stays in the in-cave state. The cave is
 * picked from the first ability event's SubParam.
 */
using System;
using UnityEngine;
using taltalia.abilities.events;
using taltalia.model;

public class MaskingAbility : UnitAbility
{
    private const int STATE_GO_TO_CAVE = 0;
    private const int STATE_IN_CAVE = 1;

    private static float[] _cavePositions = {
        -5.374642f,
        -2.682132f,
        4.427469f
    };

    private float _targetCavePosition;
    private float _prevUnitPosition;
    private int _state = STATE_GO_TO_CAVE;

    [SerializeField] private GameObject body;

    public MaskingAbility() : base() {}

    protected override void OnInitialize()
    {
        base.OnInitialize();
        checkSummonAbility();
        // Without ability events index 1 is used. A SubParam of 4 gives 4 % 3 = 1, which is
        // -2.682132.
        var caveIndex = _abilities != null ? _abilities[0].SubParam : 1;

        Debug.Log("caveIndex = " + caveIndex);

        _targetCavePosition = _cavePositions[caveIndex % _cavePositions.Length];
        _prevUnitPosition = unit.transform.position.x;
        // Detection returning null and isIgnored stay in place until the cave is reached.
        unit.OverrideDetection = () => null;
        unit.isIgnored = true;
    }

    /// <summary>
    /// While DreaminessEffectBuf is present, the check is skipped and _prevUnitPosition is left
    /// unchanged. The next check then compares across the whole gap.
    /// </summary>
    void Update()
    {
        if (unit.HasEffect(ConcreteBufType.DreaminessEffectBuf))
            return;
        switch (_state)
        {
            case STATE_GO_TO_CAVE:
                var newUnitPosition = unit.transform.position.x;
                // Crossing is a sign change around the target. With prev -6, target -5.37 and new
                // -5, the product is -0.63 × 0.37, which is negative, so it counts. A zero product
                // does not count.
                var passed = (_prevUnitPosition - _targetCavePosition) * (newUnitPosition - _targetCavePosition) < 0;
                _prevUnitPosition = newUnitPosition;
                if (passed)
                {
                    unit.OverrideDetection = null;
                    unit.isIgnored = false;
                    unit.setState(UnitState.idleWithoutRun);
                    body.SetActive(false);
                    _state = STATE_IN_CAVE;
                }
                break;
            case STATE_IN_CAVE:
                break;
        }
    }
    
 
    /// <summary>
    /// Only logs when there is not exactly one event or when its id is not 11061. Initialization
    /// continues either way.
    /// </summary>
    private void checkSummonAbility()
    {
        if (_abilities != null)
        {
            if (_abilities.Count != 1)
            {
                Debug.LogError("Wrong ability event count: " + _abilities.Count);
                return;
            }
            if (_abilities[0].AbilityID != 11061)
                Debug.LogError("Wrong ability id: " + _abilities[0].AbilityID);
        }
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
       
    }
}

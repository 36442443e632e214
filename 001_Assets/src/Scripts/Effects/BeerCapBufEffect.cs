/*
 * A timed unit buff that ends itself early once its unit's health factor drops below 0.5, queuing
 * a direct ability request (id 11033) that targets the same unit; the effect object it was given
 * is destroyed on termination.
 */
using System.Collections.Generic;
using taltalia.model;

using UnityEngine;

using taltalia.abilities;

public class BeerCapBufEffect : BaseUnitBufEffect
{
    public BeerCapBufEffect(float duration, DynamicUnit unit, GameObject effectPrefab)
        : base(duration, unit, effectPrefab)
    {
    }

    public override ConcreteBufType type
    {
        get { return ConcreteBufType.BeerBuf; }
    }

    public override void OnTerminate()
    {
        GameObject.Destroy(effectObject);
    }

    public override void BufUpdate()
    {
        if (timeLeft > 0f && unit.healthFactor < 0.5f)
        {
            // Zeroing timeLeft before queuing fails the timeLeft check on later updates, so the
            // request is not repeated while timeLeft stays zero.
            timeLeft = 0f;
            unit.addCommand(new DynamicUnitCommandRequestAbilityDirect(11033, new List<SharedUnitTarget>()
            {
                new SharedUnitTarget()
                {
                    ID = unit.instanceId
                }
            }), true);
        }
    }
}

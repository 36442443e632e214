/*
 * Turns the first target of an executed event into a random mouse prefab if it is the caster's
 * race, or a cheese prefab otherwise, for the effect's Seconds.
 */
using System;

using UnityEngine;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class RandomMagyAbility : UnitAbility
{
    public GameObject[]
        mice,
        cheeses;

    protected override void OnInitialize()
    {
        base.OnInitialize();
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
		UnitStatus status = aEvent.Targets[0];
        DynamicUnit target = (DynamicUnit)Game.instance.findUnitBuyInstanceId(status.ID);        
		
		if (target != null)
        {
            bool isFriend = unit.currentRace == target.currentRace;
            
            GameObject[] effects = isFriend ? mice : cheeses;
            TransformationKind kind = isFriend ? TransformationKind.Amouse : TransformationKind.Acheese;
            
            // The int overload of Random.Range excludes its upper bound, so any array element can
            // be chosen.
            GameObject effectPrefab = effects[UnityEngine.Random.Range(0, effects.Length)];
            // Skips targets that already carry this effect ID or a dreaminess buf, so the
            // transformations never stack.
            if (!target.HasEffect(status.Effect.ID) && !target.HasEffect(ConcreteBufType.DreaminessEffectBuf))
            {
                target.AddEffect (new TransformationEffect (kind, effectPrefab, status.Effect.Seconds, target));
            }
        }
    }
}

/*
 * Drives a shake ability through two custom animation states. When "Special" ends, the battlefield
 * shakes and each stored target is handled in turn. The caster's own entry plays "eat" and applies
 * its HP at the end of that animation. Every other entry spawns a stalactite over the enemy, and
 * the enemy's HP is applied when the stalactite's effect animation ends. The target list is stored
 * by OnExecution and read later by these callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class ShakeAbility : UnitAbility
{
	private List<UnitStatus> target = new List<UnitStatus> ();

	protected override void OnInitialize ()
	{
		base.OnInitialize ();

		unit.SetCustomState("Special", OnShake);
		unit.SetCustomState("eat", OnEat);
	}

	protected override void OnExecution (AbilityEvent a)
	{
		// Keeps the event's list for the animation callbacks that run afterwards.
		target = a.Targets;
		unit.PlayCustomState ("Special");
	}
	
	private void HealedStalactite()
	{
		unit.PlayCustomState ("eat");
	}
	
	private void DamageStalactite(DynamicUnit enemy, float dmg)
	{
		var stalactite = Instantiate (abilityPrefab);
		stalactite.transform.position = enemy.transform.position;
		// The enemy's health is set only through this EffectController end callback.
		EffectController controller = stalactite.GetComponentInChildren<Animator> ().GetBehaviour<EffectController>();
		
		if (controller != null)
		{
			controller.OnEnd = delegate(AnimatorEventType type)
			{
				if(type == AnimatorEventType.end)
				{
					enemy.setHealthChecked (_packetIndex, dmg);
					Destroy (stalactite);
				}
			};
		}
	}
	
	private void OnShake(AnimatorEventType type)
	{
		if (type == AnimatorEventType.end)
		{
				Game.instance.battleField.StartShake(0.19f, 0.5f);

			foreach (UnitStatus status in target)
			{
				// An entry carrying the caster's own instance ID means self-heal rather than
				// damage.
				if (status.ID == unit.instanceId)
				{
					HealedStalactite();
				}
				else
				{
					DynamicUnit enemy = (DynamicUnit)Game.instance.findUnitBuyInstanceId(status.ID);
					if (enemy != null)
					{
						DamageStalactite(enemy, (float)status.HP);
					}
				}
			}
		}
	}

	private void OnEat (AnimatorEventType type)
	{
		// The custom event only spawns the visual; health is applied separately on the end event.
		if (type == AnimatorEventType.custom)
		{
			var stalactite = Instantiate (abilityPrefab);
			stalactite.transform.position = unit.transform.position;
			EffectController controller = stalactite.GetComponentInChildren<Animator> ().GetBehaviour<EffectController>();
			
			if (controller != null)
			{
				controller.OnEnd = delegate(AnimatorEventType tp)
				{
					if(type == AnimatorEventType.custom)
					{
						Destroy (stalactite);
					}
				};
			}
		}

		if(type == AnimatorEventType.end)
		{
			// If the list holds no entry for the caster, its health is left unchanged.
			var status =
					target.Find(trg => trg.ID == unit.instanceId);
            if (status != null) {
                unit.setHealthChecked(_packetIndex, (float)status.HP);
            }
        }
  }
}

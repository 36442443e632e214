/*
 * Gives friendly units whose template is in the target list a stacking armor bonus tied to the
 * owners of this ability. Each owner's spawn adds one stack and armorMul to the effect, and each
 * owner's death takes one away. Both hooks find the effect by this ability's ID, so bonuses from
 * several owners pile up in one effect per unit. Each hook reports the units it touched in one
 * event.
 */
using System;
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.model;
using taltalia.abilities.logic;
using taltalia.abilities.events;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class ZombieArmor : AbilityLogic
	{
		private double armorMul;
		private List<int> targets;

		public ZombieArmor(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "ArmorMul":
						this.armorMul = this.ParseDoublePercent(entry.Value);
					    break;

					case "TargetIDs":
						this.targets = this.ParseIntList(entry.Value);
					    break;
				}
			}
		}

		public override void OnOwnerSpawn(SharedGame game, SharedArenaUnit owner)
		{
			AbilityEvent evt = this.CreateDefaultEvent(owner);
			List <SharedArenaUnit> units = game.GetFriendlyUnits(owner.OwnerID);
			units.ForEach((target) =>
			{
		        if (this.targets.Contains(target.TemplateID))
			    {
			        SharedAbilityEffect effect = target.GetEffect(this.ID);
			        if (effect == null)
			        {
			            // The first stack gets int.MaxValue seconds and a stack count of 1, so it
			            // does not run out on a timer in practice.
			            effect = this.CreateDefaultEffect(int.MaxValue, 1);
			            effect.ArmorMul = this.armorMul;
			            target.AddEffect(effect);
			        }
			        else
			        {
			            // Example: with armorMul 0.2, two spawned owners give StackCount 2 and
			            // ArmorMul 0.4.
			            effect.StackCount++;
			            effect.ArmorMul += this.armorMul;
			        }

			        evt.AddStatus(target, effect);
			    }
			});

			game.AddAbilityEvent(evt);
		}

		public override void OnOwnerDeath(SharedGame game, SharedArenaUnit owner)
        {
			AbilityEvent evt = this.CreateDefaultEvent(owner);
			List<SharedArenaUnit> units = game.GetFriendlyUnits(owner.OwnerID);
			units.ForEach((target) =>
			{
				if (this.targets.Contains(target.TemplateID))
				{
					SharedAbilityEffect effect = target.GetEffect(this.ID);
					if (effect != null)
					{
						effect.StackCount--;
						effect.ArmorMul -= this.armorMul;

						// Once no stacks remain, Seconds drops to 0, and by then ArmorMul has been
						// reduced once for each removed stack.
						if (effect.StackCount <= 0)
							effect.Seconds = 0;

						evt.AddStatus(target, effect);
					}
				}
			});

            game.AddAbilityEvent(evt);
		}
	}
}

/*
 * Strikes every target with a boosted melee attack. When the request's SubID is 10 or more, it
 * also heals the initiator by a share of its max HP. SubID is stored on the event as SubParam in
 * both cases.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.enums;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;

namespace ixdatra.model.abilities.bosses
{
	public class ElderSearch : AbilityLogic
	{
		private double damageMul;
		private double healMul;

		public ElderSearch (int id, int chance, Dictionary<string, string> parameters)
			: base (id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "HealMul":
						this.healMul = this.ParseDoublePercent(entry.Value);
					break;

					case "DamageMul":
						this.damageMul = this.ParseDoublePercent(entry.Value);
					break;
				}
			}
		}

		public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			AbilityEvent evt = this.CreateNonUnitAbilityEvent(0);
			targets.ForEach((unitTarget) =>
			{
				// Example: attack damage 80 with damageMul 0.5 gives 120 per target. The damage is
				// applied through game.OnUnitAttack rather than returned.
				double damage = initiator.GetAttackDamage() * (1.0 + this.damageMul);
				game.OnUnitAttack(initiator, unitTarget.Unit, damage, AttackType.MELEE, false);

				evt.AddStatus(unitTarget.Unit, null);
			});

			// A SubID of 10 or above turns on the heal; for example, MaxHP 1000 with healMul 0.1
			// heals 100.
			if (data.SubID >= 10)
			{
				double heal = initiator.MaxHP * this.healMul;
				game.OnUnitHeal(initiator, heal);
				evt.AddStatus(initiator, null);
			}

			evt.SubParam = data.SubID;
			game.AddAbilityEvent(evt);
		}
	}
}

/*
 * When used, hits each target with a melee attack that grows as the target gets closer, and lists
 * every target in one event created with CreateNonUnitAbilityEvent(0).
 */
using System;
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
	public class ToadEarthshake : AbilityLogic
	{
		private double distanceDamageMul;
		private int distanceMax;

		public ToadEarthshake (int id, int chance, Dictionary<string, string> parameters)
			: base (id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "DistanceDamageMul":
						this.distanceDamageMul = this.ParseDoublePercent(entry.Value);
					break;

					case "DistanceMax":
						this.distanceMax = this.ParseInt(entry.Value);
					break;
				}
			}
		}

		public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			AbilityEvent evt = this.CreateNonUnitAbilityEvent(0);
			targets.ForEach(unitTarget =>
			{
				// Example: attack 50, distanceMax 5 and distanceDamageMul 0.4 give a target at
				// distance 2 a hit of 50*3*0.4 = 60. A target at distance 5 or beyond still gets a
				// factor of 1, so it takes 20.
				double damage = initiator.GetAttackDamage() *  Math.Max(1, this.distanceMax - unitTarget.Distance) * this.distanceDamageMul;
				game.OnUnitAttack(initiator, unitTarget.Unit, damage, AttackType.MELEE, false);
				evt.AddStatus(unitTarget.Unit, null);
			});

			game.AddAbilityEvent(evt);
		}
	}
}

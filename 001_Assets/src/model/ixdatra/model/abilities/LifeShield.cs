/*
 * When used, multiplies each target's current HP by healthMul and makes that value the target's
 * new MaxHP as well.
 */
using System.Collections.Generic;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.model;
using taltalia.network.data;

namespace ixdatra.model.abilities
{
	public class LifeShield : AbilityLogic
	{
		private double healthMul;

		public LifeShield(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "HealthMul":
					healthMul = ParseDoublePercent(parameter.Value);
					break;
				}
			}
		}

		public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			AbilityEvent evt = CreateDefaultEvent(initiator, 0);
			targets.ForEach(delegate(SharedUnitTarget target)
			{
				// The scaling uses current HP, not MaxHP. A target at 300 of 1000 with healthMul 2
				// ends at 600 of 600, so health already lost also lowers the new cap.
				double health = target.Unit.HP * healthMul;
				target.Unit.HP = health;
				target.Unit.MaxHP = health;
				evt.AddStatus(initiator);
			});
			game.AddAbilityEvent(evt);
		}
	}
}

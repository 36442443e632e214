/*
 * On an attack, records a use-ability event from the attacker to the target with its Seconds set
 * to the configured duration. The damage is returned unchanged.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.model;
using taltalia.abilities.logic;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class WolfAttack : AbilityLogic
	{
        private int duration;
		public WolfAttack(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "Duration":
						this.duration = this.ParseInt(entry.Value);
					    break;
				}
			}
		}

		public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
		{
		    var evt = this.CreateDefaultUseAbilityEvent(attacker, target);
		    evt.Seconds = this.duration;
            
			game.AddAbilityEvent(evt);

			return damage;
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			// Passes when the roll from GetRandomNumber(1, 100) is at most the rate that
			// GetSuccessSkillRate derives from Chance, so a higher rate lets more rolls pass.
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(this.Chance);
		}
	}
}

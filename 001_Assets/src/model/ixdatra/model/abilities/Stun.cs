/*
 * Stuns the struck target on each attack for the configured duration. It attaches a timed effect
 * that sets the unit back to NORMAL when it ends, and reports the stun as an ability event.
 */
using System.Collections.Generic;
using taltalia.enums;
using taltalia.abilities;
using taltalia.model;
using taltalia.abilities.logic;

namespace ixdatra.model.abilities
{
	public class Stun : AbilityLogic
	{
        /// <summary>
        /// Stays 0 when the parameters hold no Duration key.
        /// </summary>
        private int duration;

		public Stun(int id, int chance, Dictionary<string, string> parameters)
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
		    var evt = this.CreateDefaultEvent(attacker, this.duration);
		    
		    var effect = this.CreateDefaultEffect(this.duration);
		    // Registers the reset to NORMAL for when the effect ends, which pairs with the STUNNED
		    // state set below.
		    effect.SetOnEnd(u => u.StateType = UnitStateType.NORMAL);

			target.StateType = UnitStateType.STUNNED;
			target.AddEffect(effect);
			
			evt.AddStatus(target, effect);

			game.AddAbilityEvent(evt);

			// Damage passes through unchanged, because the stun alters only state.
			return damage;
	    }
	}
}

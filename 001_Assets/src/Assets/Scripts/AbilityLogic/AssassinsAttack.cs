/*
 * Implements an ability that raises a hit by a random bonus drawn from a configured range. The
 * constructor reads the range from the DamageMul parameter, CanUse rolls against the initiator's
 * success rate, and OnAttackEvent records the use and returns the scaled damage.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.model;
    using taltalia.tools;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class AssassinsAttack : AbilityLogic
    {
        /// <summary>
        /// Index 0 is the smallest bonus and index 1 the largest; both are added on top of a base
        /// multiplier of 1.
        /// </summary>
        private double[] damageRange;

        public AssassinsAttack(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                string key = pair.Key;
                if (key == null)
                {
                    continue;
                }
                if (!(key == "DamageMul"))
                {
                    continue;
                }
                this.damageRange = base.ParseDoubleMinMaxPercent(pair.Value);
            }
        }

        public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
        {
            return (BeardUtil.GetRandomNumber(1, 0x64) <= initiator.GetSuccessSkillRate(base.Chance));
        }

        public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
        {
            game.AddAbilityEvent(base.CreateDefaultUseAbilityEvent(attacker, target));
            // With a range of 0.2 to 0.5 and a roll of 50, the multiplier is 1 + 0.2 + 0.3 * 50 /
            // 100 = 1.35.
            return (damage * (1.0 + this.damageRange[0] + ((this.damageRange[1] - this.damageRange[0]) * BeardUtil.GetRandomNumber(0, 100) / 100.0)));
        }
    }
}

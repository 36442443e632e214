/*
 * On a successful chance roll, replaces an attack's damage with a share of the target's current
 * HP, and reports the use in a default ability event.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.model;
    using taltalia.tools;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class Devourment : AbilityLogic
    {
        private double healthReduce;

        public Devourment(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                string key = pair.Key;
                if (key == null)
                {
                    continue;
                }
                if (!(key == "HealthReduce"))
                {
                    continue;
                }
                this.healthReduce = base.ParseDoublePercent(pair.Value);
            }
        }

        public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
        {
            // Succeeds when the value from BeardUtil.GetRandomNumber does not exceed the
            // initiator's skill rate derived from Chance.
            return (BeardUtil.GetRandomNumber(1, 0x64) <= initiator.GetSuccessSkillRate(base.Chance));
        }

        public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
        {
            // The incoming damage is discarded, so the hit depends only on what the target has
            // left. HP 300 and healthReduce 0.4 give 120, however strong the attacker is.
            damage = target.HP * this.healthReduce;
            game.AddAbilityEvent(base.CreateDefaultUseAbilityEvent(attacker, target));
            return damage;
        }
    }
}

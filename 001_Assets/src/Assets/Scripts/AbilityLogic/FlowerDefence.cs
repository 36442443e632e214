/*
 * When its owner is attacked and the chance roll succeeds, strikes back at the attacker with
 * boosted melee damage and reports that counter-hit. The damage the owner receives is passed
 * through unchanged.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.enums;
    using taltalia.model;
    using taltalia.tools;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class FlowerDefence : AbilityLogic
    {
        private double damageMul;

        public FlowerDefence(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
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
                this.damageMul = base.ParseDoublePercent(pair.Value);
            }
        }

        public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
        {
            return (BeardUtil.GetRandomNumber(1, 0x64) <= initiator.GetSuccessSkillRate(base.Chance));
        }

        public override double OnDefendEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type)
        {
            AbilityEvent aevent = base.CreateDefaultEvent(myself, 0);
            // Counter damage comes from the defender's own attack, not from the incoming hit:
            // attack 40 and damageMul 0.5 give 60.
            double dmg = myself.GetAttackDamage() * (1.0 + this.damageMul);
            // Sent as MELEE whatever the type of the incoming attack.
            game.OnUnitAttack(myself, attacker, dmg, AttackType.MELEE, false);
            aevent.AddStatus(attacker, null);
            game.AddAbilityEvent(aevent);
            return damage;
        }
    }
}

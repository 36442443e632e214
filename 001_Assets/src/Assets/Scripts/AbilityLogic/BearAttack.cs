/*
 * On a successful chance roll, puts a timed damage-multiplier effect on the attacker itself when
 * it attacks. It reports that effect in an ability event that lasts the same number of seconds.
 * CanUse performs the roll and OnAttackEvent applies the effect, and the damage of the current hit
 * is returned unchanged.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities;
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.model;
    using taltalia.tools;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class BearAttack : AbilityLogic
    {
        /// <summary>
        /// Seconds used for both the event and the effect.
        /// </summary>
        private int duration;
        private double damageMul;
        private double atkSpdMul;

        public BearAttack(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                switch (pair.Key)
                {
                    case "Duration":
                        this.duration = base.ParseInt(pair.Value);
                        break;
                    case "DamageMul":
                        this.damageMul = base.ParseDoublePercent(pair.Value);
                        break;
                    case "AtkSpdMul":
                        this.atkSpdMul = base.ParseDoublePercent(pair.Value);
                        break;
                }
            }
        }

        public override bool CanUse(SharedGame game, SharedArenaUnit attacker)
        {
            // Draws a number from BeardUtil.GetRandomNumber(1, 100) and succeeds when it does not
            // exceed the attacker's skill rate derived from Chance. With a rate of 30, a draw of
            // 25 succeeds and a draw of 31 fails.
            return (BeardUtil.GetRandomNumber(1, 100) <= attacker.GetSuccessSkillRate(base.Chance));
        }

        public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
        {
            AbilityEvent item = new AbilityEvent {
                AttackerID = attacker.ID,
                AbilityID = base.ID,
                Seconds = this.duration
            };
            // A new effect object is made on each trigger and added to the attacker. The event
            // carries the same instance, so whoever reads the event sees its multiplier and
            // duration.
            SharedAbilityEffect effect = new SharedAbilityEffect {
                abilityLogic = this,
                DamageMul = this.damageMul,
                Seconds = this.duration,
                ID = base.ID
            };
            item.AddStatus(new UnitStatus {
                ID = attacker.ID,
                HP = attacker.HP,
                Effect = effect
            });
            attacker.AddEffect(effect);
            game.AddAbilityEvent(item);
            // Returned as given, so this ability does not alter the hit that triggered it.
            return damage;
        }
    }
}

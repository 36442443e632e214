/*
 * On a successful chance roll, marks the attacked target with a stacking timed effect. The first
 * trigger adds the effect at one stack, and later triggers raise the count up to a cap. Each
 * trigger reports the target's current HP and the effect in an ability event, and returns the
 * hit's damage unchanged.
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

    public class BladeSpirit : AbilityLogic
    {
        private int duration;
        /// <summary>
        /// Upper limit for StackCount. At 0 the effect is still created with one stack but never
        /// grows.
        /// </summary>
        private int stackMax;

        public BladeSpirit(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                switch (pair.Key)
                {
                    case "Duration":
                        this.duration = base.ParseInt(pair.Value);
                        break;
                    case "StackMax":
                        this.stackMax = base.ParseInt(pair.Value);
                        break;
                }
            }
        }

        public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
        {
            return (BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(base.Chance));
        }

        public override double OnAttackEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit target, double damage)
        {
            AbilityEvent item = new AbilityEvent {
                AttackerID = attacker.ID,
                AbilityID = base.ID
            };
            // Looked up by this ability's ID, so later triggers find and update the effect added
            // by an earlier one.
            SharedAbilityEffect effect = target.GetEffect(base.ID);
            if (effect == null)
            {
                effect = new SharedAbilityEffect {
                    abilityLogic = this,
                    Seconds = this.duration,
                    ID = base.ID,
                    StackCount = 1
                };
                target.AddEffect(effect);
            }
            else if (effect.StackCount < this.stackMax)
            {
                // With stackMax 3, the fourth and later triggers leave the count at 3. The
                // effect's Seconds are not reset when a stack is added.
                effect.StackCount++;
            }
            // Reported even when the stack is already capped, so every trigger produces an event.
            item.AddStatus(new UnitStatus {
                ID = target.ID,
                HP = target.HP,
                Effect = effect
            });
            game.AddAbilityEvent(item);
            return damage;
        }
    }
}

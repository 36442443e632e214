/*
 * Heals every target of a non-unit ability use by a share of that target's own maximum HP, and
 * reports all healed units in one ability event. The constructor reads the share once from the
 * "HealthRestore" parameter, and OnUse applies it to each target before adding the event to the
 * game.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.model;
    using taltalia.network.data;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class AleBarrel : AbilityLogic
    {
        /// <summary>
        /// Fraction of MaxHP to restore. It stays 0 when "HealthRestore" is absent, which makes
        /// every heal zero.
        /// </summary>
        private double healPercent;

        public AleBarrel(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                string key = pair.Key;
                if (key == null)
                {
                    continue;
                }
                if (!(key == "HealthRestore"))
                {
                    continue;
                }
                this.healPercent = base.ParseDoublePercent(pair.Value);
            }
        }

        public override void OnUse(SharedGame game, List<SharedUnitTarget> targets, RequestUseAbility data)
        {
            AbilityEvent aevent = base.CreateNonUnitAbilityEvent(0);
            // The heal scales with each target's own MaxHP: with MaxHP 800 and healPercent 0.25,
            // the unit is healed by 200.
            Action<SharedUnitTarget> action = delegate (SharedUnitTarget target) {
                double healAmount = target.Unit.MaxHP * this.healPercent;
                game.OnUnitHeal(target.Unit, healAmount);
                aevent.AddStatus(target.Unit, null);
            };
            targets.ForEach(action);
            game.AddAbilityEvent(aevent);
        }
    }
}

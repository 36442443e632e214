/*
 * Places a stacking chance-multiplier effect on each target of a unit ability use, and reports
 * every target with its effect in one ability event. A target without the effect gets a new one at
 * one stack. A target that has it gains a stack and another chanceMul, until stackMax is reached.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities;
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.model;
    using taltalia.network.data;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class DruidSpecial : AbilityLogic
    {
        /// <summary>
        /// Added once per stack, so under this class's updates the effect's ChanceMul equals
        /// chanceMul times its stack count.
        /// </summary>
        private double chanceMul;
        private int duration;
        private int stackMax;

        public DruidSpecial(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                switch (pair.Key)
                {
                    case "ChanceMul":
                        this.chanceMul = base.ParseDoublePercent(pair.Value);
                        break;
                    case "StackMax":
                        this.stackMax = base.ParseInt(pair.Value);
                        break;
                    case "Duration":
                        this.duration = base.ParseInt(pair.Value);
                        break;
                }
            }
        }

        public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
        {
            AbilityEvent aevent = base.CreateDefaultEvent(initiator, 0);
            Action<SharedUnitTarget> action = delegate (SharedUnitTarget target) {
                // Keyed by this ability's ID, so a later use finds the effect added by an earlier
                // one.
                SharedAbilityEffect effect = target.Unit.GetEffect(base.ID);
                if (effect == null)
                {
                    effect = base.CreateDefaultEffect(this.duration, 1);
                    effect.ChanceMul = this.chanceMul;
                    target.Unit.AddEffect(effect);
                }
                else if (effect.StackCount < this.stackMax)
                {
                    // With chanceMul 0.1 and stackMax 3, three uses give ChanceMul 0.1, 0.2 and
                    // 0.3. Further uses change nothing but still report the target.
                    effect.StackCount++;
                    effect.ChanceMul += this.chanceMul;
                }
                aevent.AddStatus(target.Unit, effect);
            };
            targets.ForEach(action);
            game.AddAbilityEvent(aevent);
        }
    }
}

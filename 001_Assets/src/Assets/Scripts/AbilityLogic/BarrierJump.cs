/*
 * Takes no parameters and changes no unit state. Using it only records each target in one ability
 * event under the attacker.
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

    public class BarrierJump : AbilityLogic
    {
        public BarrierJump(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
        }

        public override void OnUse(SharedGame game, SharedArenaUnit attacker, List<SharedUnitTarget> targets, RequestUnitAbility data)
        {
            AbilityEvent aevent = base.CreateDefaultEvent(attacker, 0);
            // Each target is recorded with no effect attached.
            Action<SharedUnitTarget> action = delegate (SharedUnitTarget unit) {
                aevent.AddStatus(unit.Unit, null);
            };
            targets.ForEach(action);
            game.AddAbilityEvent(aevent);
        }
    }
}

/*
 * Strikes each target in melee with damage that grows with the target's distance, and reports all
 * hit units in one ability event. The attacker's attack damage is read again for each target.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.enums;
    using taltalia.model;
    using taltalia.network.data;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class DestinyHammer : AbilityLogic
    {
        private double damageMul;

        public DestinyHammer(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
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

        public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
        {
            AbilityEvent aevent = base.CreateDefaultEvent(initiator, 0);
            Action<SharedUnitTarget> action = delegate (SharedUnitTarget target) {
                // Distances below 1 count as 1, so close targets still get one step of bonus. With
                // attack 50 and damageMul 0.2, distance 3 gives 50 × (1 + 0.6) = 80, and distance
                // 0 gives 60.
                double damage = initiator.GetAttackDamage() * (1.0 + (this.damageMul * Math.Max(1, target.Distance)));
                game.OnUnitAttack(initiator, target.Unit, damage, AttackType.MELEE, false);
                aevent.AddStatus(target.Unit, null);
            };
            targets.ForEach(action);
            game.AddAbilityEvent(aevent);
        }
    }
}

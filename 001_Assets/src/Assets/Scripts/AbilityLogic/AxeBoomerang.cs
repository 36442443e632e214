/*
 * Strikes each chosen target in melee with the attacker's attack damage raised by a configured
 * bonus, and collects the hit units into a single ability event. The multiplier is built once in
 * the constructor and the damage once per use, so every target takes the same amount.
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

    public class AxeBoomerang : AbilityLogic
    {
        private double damageMul;

        public AxeBoomerang(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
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
                // Adding one makes the parameter a bonus on top of full damage: a parsed 0.5 gives
                // 1.5. If "DamageMul" is missing, damageMul stays 0 and the hits deal no damage.
                this.damageMul = base.ParseDoublePercent(pair.Value) + 1.0;
            }
        }

        public override void OnUse(SharedGame game, SharedArenaUnit attacker, List<SharedUnitTarget> targets, RequestUnitAbility data)
        {
            AbilityEvent aevent = base.CreateDefaultEvent(attacker, 0);
            // Computed before the loop, so all targets share one value, for example attack 40 ×
            // 1.5 = 60 each.
            double damage = attacker.GetAttackDamage() * this.damageMul;
            Action<SharedUnitTarget> action = delegate (SharedUnitTarget target) {
                game.OnUnitAttack(attacker, target.Unit, damage, AttackType.MELEE, false);
                aevent.AddStatus(target.Unit, null);
            };
            targets.ForEach(action);
            game.AddAbilityEvent(aevent);
        }
    }
}

/*
 * Hits targets in list order with a damage value that is multiplied by damageMul before every hit,
 * so each target takes a compounded amount. Only the first three entries of the list are attacked;
 * the rest are skipped and are not added to the ability event.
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

    public class DestinySpear : AbilityLogic
    {
        private double damageMul;
        private int targetMax;

        public DestinySpear(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                switch (pair.Key)
                {
                    case "DamageMul":
                        this.damageMul = base.ParseDoublePercent(pair.Value);
                        break;
                    case "TargetMax":
                        this.targetMax = base.ParseInt(pair.Value);
                        break;
                }
            }
        }

        public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
        {
            AbilityEvent aevent = new AbilityEvent {
                AttackerID = initiator.ID,
                AbilityID = base.ID
            };
            // The closure shares this value and changes it on every hit, which is what makes the
            // multiplier compound.
            double damage = initiator.GetAttackDamage();
            int counter = 1;
            Action<SharedUnitTarget> action = delegate (SharedUnitTarget target) {
                // counter starts at 1 and advances for every target, attacked or not, so at most
                // the first three are hit.
                if (counter <= 3)
                {
                    // Applied before the first hit as well: attack 100 and damageMul 0.8 give 80,
                    // then 64, then 51.2.
                    damage *= this.damageMul;
                    game.OnUnitAttack(initiator, target.Unit, damage, AttackType.MELEE, false);
                    aevent.AddStatus(target.Unit, null);
                }
                counter++;
            };
            targets.ForEach(action);
            game.AddAbilityEvent(aevent);
        }
    }
}

/*
 * Starts its owner at a reduced share of its maximum HP and then regenerates it over time.
 * OnOwnerSpawn sets the HP and attaches the effect, and OnOverTimeUse heals a share of MaxHP on
 * each call. Reaching full HP or receiving any attack ends the effect by setting its remaining
 * Seconds to 0. CanUse always allows the ability.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities;
    using taltalia.abilities.events;
    using taltalia.abilities.logic;
    using taltalia.enums;
    using taltalia.model;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class GolemRegen : AbilityLogic
    {
        /// <summary>
        /// Share of MaxHP the owner holds right after spawning.
        /// </summary>
        private double baseHP;
        private double hpPerSec;

        public GolemRegen(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                switch (pair.Key)
                {
                    case "BaseHP":
                        this.baseHP = base.ParseDoublePercent(pair.Value);
                        break;
                    case "HpPerSec":
                        this.hpPerSec = base.ParseDoublePercent(pair.Value);
                        break;
                }
            }
        }

        public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
        {
            return true;
        }

        public override double OnDefendEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type)
        {
            // Any defend event ends regeneration, and the damage itself is returned unchanged.
            this.StopEffect(myself);
            return damage;
        }

        public override bool OnOverTimeUse(SharedGame game, SharedArenaUnit owner, SharedAbilityEffect effect)
        {
            // Checked before healing, so a unit at full HP stops the effect and returns false
            // instead of being healed.
            if (owner.IsAtMaxHP())
            {
                this.StopEffect(owner);
                return false;
            }
            // Proportional to MaxHP: MaxHP 1000 and hpPerSec 0.02 heal 20 per call.
            double healAmount = owner.MaxHP * this.hpPerSec;
            game.OnUnitHeal(owner, healAmount);
            return true;
        }

        public override void OnOwnerSpawn(SharedGame game, SharedArenaUnit owner)
        {
            AbilityEvent aevent = base.CreateDefaultEvent(owner, 0);
            // Overwrites current HP instead of reducing it: MaxHP 1000 and baseHP 0.5 leave 500.
            owner.HP = owner.MaxHP * this.baseHP;
            SharedAbilityEffect effect = base.CreateDefaultEffect(-1, 0);
            owner.AddEffect(effect);
            aevent.AddStatus(owner, effect);
            game.AddAbilityEvent(aevent);
        }

        private void StopEffect(SharedArenaUnit owner)
        {
            SharedAbilityEffect skillEffect = owner.GetEffect(base.ID);
            if (skillEffect != null)
            {
                // The effect stays attached and only its remaining time is cleared. If the owner
                // has no such effect, nothing happens.
                skillEffect.Seconds = 0;
            }
        }
    }
}

/*
 * Serializable unit stats. ID, per-chip summon costs, count, attack, HP and upgrade level are in
 * the contract, while Power, Armor, Skills and Type are plain fields outside it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using taltalia.enums;
using taltalia.cms.server;
using taltalia.cms;
using taltalia.model.holder;
using taltalia.utils;

namespace taltalia.model
{
    [ProtoContract]
    public class SharedServerUnit
    {
        [ProtoMember(1)]
        public int ID { get; set; }

        [ProtoMember(2)]
        public Dictionary<ChipKind, int> SummonCosts { get; set; }

        [ProtoMember(3)]
        public int Count { get; set; }

        [ProtoMember(4)]
        public double Attack { get; set; }

        [ProtoMember(5)]
        public double HP { get; set; }

        [ProtoMember(6)]
        public int UpgradeLevel { get; set; }

        /// <summary>
        /// Nullable, so an unset power can be told apart from zero.
        /// </summary>
        public Nullable<long> Power;
        public double Armor;

        public List<CMSAbility> Skills;

        public ArenaUnitType Type;

        /// <summary>
        /// Ignores null and creates the list on first use, so Skills stays null until a non-null
        /// skill arrives.
        /// </summary>
        public void AddSkill(CMSAbility skill)
        {
            if (skill != null)
            {
                if (this.Skills == null)
                    this.Skills = new List<CMSAbility>();
                this.Skills.Add(skill);
            }
        }

        public override string ToString()
        {
            return String.Format("ID:{0} Count:{1} Attack:{2} HP:{3}", ID, Count, Attack, HP);
        }
    }
}

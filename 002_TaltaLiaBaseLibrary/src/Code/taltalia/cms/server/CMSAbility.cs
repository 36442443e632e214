/*
 * Plain data classes for CMS content: an ability's chance, string parameters, status and allowed
 * targets; a boss's base stats, two skills and summon costs per chip kind; per-level ability
 * upgrade values; and rank ranges mapped to reward ids. They contain fields only, with no methods.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;

namespace taltalia.cms.server
{
    /// <summary>
    /// Описание способности; Type - имя класса логики (наследника AbilityLogic)
    /// </summary>
    public class CMSAbility
    {
        public int ID;
        public string Type;
        public int Chance;
        /// <summary>
        /// Starts as an empty dictionary rather than null.
        /// </summary>
        public Dictionary<string, string> Parameters = new Dictionary<string, string>();
        public AbilityStatus Status;
        public bool CanHitGate;
        public bool CanHitHero;
        public bool CanHitBoss;

        public AbilityLogic Logic;
    }

    public class CMSBoss
    {
        public int ID;
        public double BaseHP;
        public double BaseAttack;
        public double BaseArmor;
        public int Skill1;
        public int Skill2;
        public Dictionary<ChipKind, int> SummonCosts = new Dictionary<ChipKind, int>();
    }

    public class CMSAbilityUp
    {
        public int ID;
        public int Level;
        public string Param;
        public double Value;
    }

    public class CMSArenaRankReward
    {
        /// <summary>
        /// Min and Max bound a rank range whose reward is RewardID.
        /// </summary>
        public int Min;
        public int Max;
        public int RewardID;
    }

    public class CMSArenaReward
    {
    }
}

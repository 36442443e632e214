/*
 * Holds a hero's stats and its abilities keyed by ability ID, each stored with an upgrade
 * template.
 */
namespace ixdatra.model
{
    using taltalia.abilities.logic;
    using taltalia.cms.server;
    using taltalia.model;
    using System.Collections.Generic;

    public class Hero
    {
        public Dictionary<int, HeroAbilityHolder> abilities = new Dictionary<int, HeroAbilityHolder>();

        public void AddAbility(AbilityLogic ability, HeroAbilityUpgradeTemplate abiUpTemplate)
        {
            // Dictionary.Add throws ArgumentException if an ability with the same ID was already
            // added.
            this.abilities.Add(ability.ID, new HeroAbilityHolder { Logic = ability, Upgrade = abiUpTemplate });
        }

        public HeroAbilityHolder GetSkill(int id)
        {
            // Returns null for an unknown ID instead of throwing.
            return (!this.abilities.ContainsKey(id) ? null : this.abilities[id]);
        }

        public double Attack { get; set; }

        public double HP { get; set; }

        public CMSHero Template { get; set; }

        public int Upgrade { get; set; }

        public double Armor { get; set; }

        public int Crit { get; set; }

        public int Evade { get; set; }
    }
}

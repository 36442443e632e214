/*
 * Holds a hero ability's upgrade templates keyed by an integer.
 */
namespace ixdatra.model
{
    using taltalia.model;
    using System.Collections.Generic;

    public class HeroAbilityTemplate
    {
        public Dictionary<int, HeroAbilityUpgradeTemplate> upgrades;
    }
}

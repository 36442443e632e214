/*
 * Pairs one ability's logic with its upgrade template. Both properties can only be set from inside
 * the assembly.
 */
namespace ixdatra.model
{
    using taltalia.abilities.logic;
    using taltalia.model;

    public class HeroAbilityHolder
    {
        public AbilityLogic Logic { get; internal set; }

        public HeroAbilityUpgradeTemplate Upgrade { get; internal set; }
    }
}

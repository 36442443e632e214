/*
 * A named parameter paired with a numeric value; SharedGame.GetAbilityUpgrade returns one.
 */
namespace taltalia.model
{
    public class HeroAbilityUpgradeTemplate
    {
        public string Param { get; set; }
        public double Value { get; set; }
    }
}

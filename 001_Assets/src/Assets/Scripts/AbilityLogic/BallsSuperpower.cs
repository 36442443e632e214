/*
 * Grants its owner a flat armor bonus at spawn and reports this through a default ability event.
 */
namespace ixdatra.model.abilities
{
    using taltalia.abilities.logic;
    using taltalia.model;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public class BallsSuperpower : AbilityLogic
    {
        /// <summary>
        /// Parsed as an integer from "ArmorBonus", and 0 if that parameter is missing.
        /// </summary>
        private int armorBonus;

        public BallsSuperpower(int id, int chance, Dictionary<string, string> parameters) : base(id, chance, parameters)
        {
            foreach (KeyValuePair<string, string> pair in parameters)
            {
                string key = pair.Key;
                if (key == null)
                {
                    continue;
                }
                if (!(key == "ArmorBonus"))
                {
                    continue;
                }
                this.armorBonus = base.ParseInt(pair.Value);
            }
        }

        public override void OnOwnerSpawn(SharedGame game, SharedArenaUnit owner)
        {
            // Adds to the armor the unit already has, so spawning with armor 10 and a bonus of 5
            // gives 15, and each call adds again.
            owner.Armor += this.armorBonus;
            game.AddAbilityEvent(base.CreateDefaultEvent(owner, 0));
        }
    }
}

/*
 * When the hero uses it, summons one unit of the configured template and sets the summon's HP and
 * max HP to the hero's max HP times the upgrade's Value. It then spawns the summon with the
 * request's SubID and records a use-ability event.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.enums;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;

namespace ixdatra.model.abilities.heroes
{
	public class HeroBattleTree : AbilityLogic
	{
		private int unitId;
		private int upgadeLevel;

		public HeroBattleTree(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "SummonUnit":
						this.unitId = this.ParseInt(entry.Value);
					break;

					case "SummonUpgadeLevel":
						this.upgadeLevel = this.ParseInt(entry.Value);
					break;
				}
			}
		}

		public override void OnUseHero(SharedGame game, SharedArenaUnit hero, RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
			SharedArenaUnit summon = game.CreateUnit(hero.OwnerID, this.unitId, this.upgadeLevel, ArenaUnitType.UNIT);
			summon.HP = hero.MaxHP * upgrade.Value;
			// MaxHP is copied from HP so the summon starts at full health; for example, hero MaxHP
			// 500 and Value 0.4 give 200 for both.
			summon.MaxHP = summon.HP;
			game.SpawnUnit(summon, data.SubID, UnitAppearType.ABILITY_SUMMON);
			game.AddAbilityEvent(this.CreateDefaultUseAbilityEvent(hero, summon));
		}
	}
}

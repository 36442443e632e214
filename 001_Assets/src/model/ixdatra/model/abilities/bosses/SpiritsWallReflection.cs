/*
 * When the owner is hit, spawns a unit of the attacker's template and upgrade level on the owner's
 * side and keeps it as the owner's minion. The owner's OneTimeFlag counts these spawns, which stop
 * at MaxSummon. When the owner dies, each minion still above 0 HP is removed from the game and
 * reported in one event.
 */
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.enums;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;
using taltalia.tools;

namespace ixdatra.model.abilities.bosses
{
	public class SpiritsWallReflection : AbilityLogic
	{
		private int maxSummon;

		public SpiritsWallReflection (int id, int chance, Dictionary<string, string> parameters)
			: base (id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "MaxSummon":
						this.maxSummon = this.ParseInt(entry.Value);
					break;
				}
			}
		}

		public override double OnDefendEvent(SharedGame game, SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type)
		{
			// With maxSummon 2, the first two hits each spawn a copy and later hits spawn none.
			// Damage is returned unchanged either way.
			if (myself.OneTimeFlag < this.maxSummon)
			{
				SharedArenaUnit summoned = game.CreateUnit(myself.OwnerID, attacker.TemplateID, attacker.TemplateUpgradeLevel, ArenaUnitType.UNIT);
				myself.AddMinion(summoned);
				game.SpawnUnit(summoned, myself.DistanceSpawned, UnitAppearType.ABILITY_SUMMON);
				game.AddAbilityEvent(this.CreateDefaultUseAbilityEvent(myself, summoned));

				myself.OneTimeFlag++;
			}

			return damage;
		}

		public override void OnOwnerDeath(SharedGame game, SharedArenaUnit owner)
		{
			if (owner.minions != null)
			{
				AbilityEvent evt = this.CreateDefaultEvent(owner);
				List<int> ids = new List<int>();
				owner.minions.ForEach((unit) =>
				{
					if (unit.HP > 0)
					{
						ids.Add(unit.ID);
						evt.AddStatus(unit, null);
					}
				});

				// The minion list is cleared before the removal. Only units collected in ids,
				// those with HP above 0, are passed to RemoveUnits.
				owner.ClearMinions();
				game.RemoveUnits(ids);

				game.AddAbilityEvent(evt);
			}
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(this.Chance);
		}
	}
}

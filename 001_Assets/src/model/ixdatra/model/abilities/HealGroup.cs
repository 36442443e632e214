/*
 * Heals a set of units on use and, when its owner dies, resurrects the owner a limited number of
 * times while healing friendly units. Both paths send each unit through Heal and record it on one
 * AbilityEvent, which is then handed to the game. The owner's deadCount links the two paths: once
 * it is above zero, ordinary uses switch to the dead heal range.
 */
using System;
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using taltalia.tools;

namespace ixdatra.model.abilities
{
	public class HealGroup : AbilityLogic
	{
		private double deadHealthCap;

		private double healMax;

		private double healMaxDead;

		private double healMin;

		private double healMinDead;

		private int resurrectCount;

		private int targetMaxDead;

		public HealGroup(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			// Unknown keys are ignored, and a missing key leaves its field at zero; for example, a
			// missing TargetMaxDead means no ally is healed on death.
			foreach (KeyValuePair<string, string> parameter in parameters)
			{
				switch (parameter.Key)
				{
				case "HealthRestore":
				{
					double[] range = ParseDoubleMinMaxPercent(parameter.Value);
					healMin = range[0];
					healMax = range[1];
					break;
				}
				case "HealthRestoreDead":
				{
					double[] range = ParseDoubleMinMaxPercent(parameter.Value);
					healMinDead = range[0];
					healMaxDead = range[1];
					break;
				}
				case "TargetMaxDead":
					targetMaxDead = ParseInt(parameter.Value);
					break;
				case "DeadHealth":
					deadHealthCap = ParseDoublePercent(parameter.Value);
					break;
				case "ResurrectCount":
					resurrectCount = ParseInt(parameter.Value);
					break;
				}
			}
		}

		public override void OnOwnerDeath(SharedGame game, SharedArenaUnit owner)
		{
			owner.deadCount++;
			// The count rises before the check, so with resurrectCount 2 the first two deaths
			// resurrect the owner and the third returns without an event.
			if (owner.deadCount > resurrectCount)
			{
				return;
			}
			AbilityEvent abilityEvent = CreateDefaultEvent(owner, 0);
			abilityEvent.SubParam = 2;
			// MaxHP is cut down to the restored HP, so each resurrection shrinks the unit: with
			// MaxHP 1000 and a cap of 0.5 it returns at 500/500, then at 250/250.
			owner.HP = owner.MaxHP * deadHealthCap;
			owner.MaxHP = owner.HP;
			List<SharedArenaUnit> friendlyUnits = game.GetFriendlyUnits(owner.OwnerID);
			int healed = 0;
			friendlyUnits.ForEach(delegate(SharedArenaUnit u)
			{
				// Because of short-circuiting, healed only counts units that pass the first two
				// checks, so only the first targetMaxDead friendly units other than the owner are
				// healed.
				if (u.ID != owner.ID && u.Type == ArenaUnitType.UNIT && healed++ < targetMaxDead)
				{
					Heal(owner, u, game, healMinDead, healMaxDead);
					abilityEvent.AddStatus(u);
				}
			});
			game.AddAbilityEvent(abilityEvent);
		}

		private void Heal(SharedArenaUnit owner, SharedArenaUnit u, SharedGame game, double hmin, double hmax)
		{
			double amount = u.MaxHP * BeardUtil.GetRandomDouble(hmin, hmax);
			game.OnUnitHeal(u, amount);
		}

		public override void OnUse(SharedGame game, SharedArenaUnit initiator, List<SharedUnitTarget> targets, RequestUnitAbility data)
		{
			AbilityEvent evt = CreateDefaultEvent(initiator, 0);
			evt.SubParam = 1;
			targets.ForEach(delegate(SharedUnitTarget target)
			{
				if (initiator.deadCount > 0)
				{
					Heal(initiator, target.Unit, game, healMinDead, healMaxDead);
				}
				else
				{
					Heal(initiator, target.Unit, game, healMin, healMax);
				}
				evt.AddStatus(target.Unit);
			});
			game.AddAbilityEvent(evt);
		}
	}
}

/*
 * When a chip collection has a chip streak, adds extra chips of that streak's kind to the fighter.
 * The count and bonus chance are parsed from the upgrade's Value, and the amount added is
 * broadcast.
 */
using System;
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.abilities;
using taltalia.model;
using taltalia.enums;
using taltalia.network.data;
using taltalia.abilities.logic;
using taltalia.abilities.events;
using taltalia.model.holder;
using taltalia.tools;

namespace ixdatra.model.abilities.heroes
{
	public class HeroLuck : AbilityLogic
	{
		public HeroLuck(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
		}

		public override void OnCollectChips(SharedGame game, SharedFighter fighter, HeroAbilityUpgradeTemplate upTemplate, CellResponseHolder response)
		{
			if (response.ChipStreak != ChipKind.None)
			{
				RateHolder rateHolder = this.ParseRateHolder(upTemplate.Value.ToString("0"));
				int count = rateHolder.Count;

				if (BeardUtil.GetRandomNumber(100) <= rateHolder.Rate)
					count += 1;

				// A count of 0 with a failed roll adds nothing and sends no broadcast. The
				// broadcast's OwnerID is the fighter's ID here.
				if (count > 0)
				{
					fighter.AddChip(response.ChipStreak, count);
					game.BroadcastData(new StolenChipEffectData() { OwnerID = fighter.ID, Type = response.ChipStreak, Count = count, AbilityID = ID });
				}
			}
		}

		public override bool CanUse(SharedGame game, SharedArenaUnit initiator)
		{
			return BeardUtil.GetRandomNumber(1, 100) <= initiator.GetSuccessSkillRate(this.Chance);
		}
	}
}

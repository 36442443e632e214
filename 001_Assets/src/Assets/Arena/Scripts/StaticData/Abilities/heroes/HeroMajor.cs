/*
 * Hero ability that, before the game starts, grants its fighter chips of one kind, picked at
 * random from the Chips list, and broadcasts the grant as StolenChipEffectData. The upgrade value
 * is parsed as a rate holder. The count is its base count, plus one when GetRandomNumber(100) is
 * at most its rate, and no chips are granted when that total is zero.
 */
using System;
using System.Collections.Generic;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.model.holder;
using taltalia.network.data;
using taltalia.tools;
using taltalia.interfaces;

namespace ixdatra.model.abilities.heroes
{
	public class HeroMajor : AbilityLogic
	{
		private List<ChipKind> chips;
		public HeroMajor (int id, int chance, Dictionary<string,string> parameters) : base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> keyValue in parameters)
			{
				switch (keyValue.Key)
				{
				case "Chips":
					// Keys other than Chips are ignored.
					chips = ParseChipKindList(keyValue.Value);
					break;
				}
			}		
		}
		
		public override void OnPreGame (SharedGame game, SharedFighter fighter, HeroAbilityUpgradeTemplate upTemplate)
		{
		    // Formatting with "0" rounds the value to a whole number before it is parsed.
		    RateHolder rateHolder = this.ParseRateHolder(upTemplate.Value.ToString("0"));
			int chipCount = rateHolder.Count;
			if (BeardUtil.GetRandomNumber(100) <= rateHolder.Rate)
			    chipCount ++;
			if (chipCount > 0)
			{
				ChipKind chipKind = BeardUtil.GetRandomEntryFromList(chips);
				fighter.AddChip(chipKind, chipCount);
				game.BroadcastData(new StolenChipEffectData
				{
					OwnerID = fighter.ID,
					Type = chipKind,
					Count = chipCount,
					AbilityID = this.ID
				});
			}
		}
	}
}

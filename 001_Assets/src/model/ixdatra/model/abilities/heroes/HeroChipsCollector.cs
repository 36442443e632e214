/*
 * When the hero uses it, picks one chip kind at random from the configured list and collects a
 * number of chips of that kind for the hero's owner. It then broadcasts how many were actually
 * collected.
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
	public class HeroChipsCollector : AbilityLogic
	{
		private List<ChipKind> chips;

		public HeroChipsCollector(int id, int chance, Dictionary<string, string> parameters)
			: base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> entry in parameters)
			{
				switch (entry.Key)
				{
					case "Chips":
						this.chips = this.ParseChipKindList(entry.Value);
					break;
				}
			}
		}

		public override void OnUseHero(SharedGame game, SharedArenaUnit hero, RequestHeroAbility data,
			HeroAbilityUpgradeTemplate upgrade)
		{
			// The upgrade Value is rounded to a whole-number string and parsed into a base count
			// and a rate. A roll within that rate adds one more chip.
			RateHolder rateHolder = this.ParseRateHolder(upgrade.Value.ToString("0"));
			int count = rateHolder.Count;

			if (BeardUtil.GetRandomNumber(100) <= rateHolder.Rate)
				count += 1;

			if (count > 0)
			{
				ChipKind chipKind = BeardUtil.GetRandomEntryFromList(this.chips);
				int collected = game.DoCollectionTurn(chipKind, hero.OwnerID, count);
				game.BroadcastData(new StolenChipEffectData() { OwnerID = hero.OwnerID, Type = chipKind, Count = collected, AbilityID = ID });
			}
		}
	}
}

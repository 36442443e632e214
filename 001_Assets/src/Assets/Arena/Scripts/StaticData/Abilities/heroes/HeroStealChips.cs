/*
 * Hero ability that takes chips of one randomly chosen kind from the opponent's wallet and adds
 * them to the user's wallet. The amount asked for is the rate holder's count, plus one when
 * GetRandomNumber(100) is at most its rate. Nothing happens when that total is zero.
 */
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
	public class HeroStealChips : AbilityLogic
	{
		private List<ChipKind> chips;
		public HeroStealChips (int id, int chance, Dictionary<string,string> parameters) : base(id, chance, parameters)
		{
			foreach (KeyValuePair<string, string> keyValue in parameters) {
				switch (keyValue.Key)
				{
				case "Chips":
					this.chips = ParseChipKindList (keyValue.Value);
					break;
				}
			}
		}
		
		public override void OnUseHero (SharedGame game, SharedArenaUnit hero, RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
		    var wallet = game.GetOpponentWallet(hero.OwnerID);
		    // Formatting with "0" rounds the upgrade value to a whole number before it is parsed.
		    RateHolder rateHolder = this.ParseRateHolder(upgrade.Value.ToString("0"));
            int chipCount  = rateHolder.Count;
            if (BeardUtil.GetRandomNumber(100) <= rateHolder.Rate)
                chipCount ++;
			if (chipCount > 0)
			{
				ChipKind chipKind = BeardUtil.GetRandomEntryFromList(chips);
				// The amount Steal returns, not the amount asked for, is what gets credited and
				// broadcast.
				int stolenChips = wallet.Steal(chipKind, chipCount);
				SharedWallet myWallet = game.GetWallet(hero.OwnerID);
				myWallet.Add(chipKind, stolenChips);
				game.BroadcastData(new StolenChipEffectData
				                   {
					OwnerID = hero.OwnerID,
					Type = chipKind,
					Count = stolenChips,
					AbilityID = this.ID
				});
			}
			
		}
	}
}

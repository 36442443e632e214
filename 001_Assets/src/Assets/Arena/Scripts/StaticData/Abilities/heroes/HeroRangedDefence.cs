/*
 * Hero ability that, when used, gives the hero an effect with FootCount charges unless it already
 * has one. On each ranged hit, a roll is checked against the upgrade value. On success, one charge
 * is spent, the damage becomes 0 and a status event is sent. When no charges remain, the effect's
 * Seconds is set to 0.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using taltalia.tools;

namespace ixdatra.model.abilities.heroes
{
	public class HeroRangedDefence : AbilityLogic
	{
		private int footCount;

		public HeroRangedDefence (int id, int chance, Dictionary<string,string> parameters)
			: base (id, chance, parameters)
		{
			foreach (var keyValue in parameters)
			{
				switch (keyValue.Key)
				{
					case "FootCount":
						// FootCount is the number of charges the effect starts with.
						this.footCount = ParseInt(keyValue.Value);
						break;
				}
			}
		}

		public override void OnUseHero (SharedGame game, SharedArenaUnit hero, RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
			SharedAbilityEffect effect = hero.GetEffect(ID);
			if (effect == null)
			{
				var abilityEvent = CreateDefaultEvent(hero, 0);
				effect = CreateDefaultEffect(-1, footCount);
				hero.AddEffect(effect);
				abilityEvent.AddStatus(hero, effect);
				game.AddAbilityEvent(abilityEvent);
			}
		}

		public override double OnDefendEvent (SharedGame game, SharedArenaUnit attacker, SharedArenaUnit myself, double damage, AttackType type)
		{
			if (type == AttackType.RANGED)
			{
				var upDesc = game.GetAbilityUpgrade(myself, ID);
				// A unit without an upgrade for this ability never blocks; with value 30, only
				// rolls of 30 or less block.
				if (upDesc != null && BeardUtil.GetRandomNumber(1, 100) <= upDesc.Value)
				{
					var effect = myself.GetEffect(ID);
					if (effect != null)
					{
						effect.StackCount--;
						if (effect.StackCount <= 0)
						{
							effect.Seconds = 0;
						}
						var evt = CreateDefaultEvent(myself, 0);
						evt.AddStatus(myself, effect);
						game.AddAbilityEvent(evt);
						damage = 0;
						VerifyCooldown(effect);
					}
				}
			}
			return damage;
		}

		public override bool CanUse (SharedArenaUnit initiator, SharedAbilityEffect effect)
		{
			// The ability is usable only once the effect's cooldown has run down to zero or below.
			return effect.CooldownSeconds <= 0;
		}
	}
}

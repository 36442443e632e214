/*
 * Hero ability that brings each targeted dead unit back as a new unit. The unit gets a fresh id
 * and a template picked at random from VisualIds. Its HP and MaxHP become its old MaxHP times
 * HealthMul, and it carries a permanent effect with DamageReduce as DamageDiv. Each revived unit
 * is spawned at the request's SubID and listed in one ability event.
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
	public class HeroRevive : AbilityLogic
	{
		private double damageReduce;
		private double healthMul;
		private List<int> visualIds;

		public HeroRevive (int id, int chance, Dictionary<string,string> parameters)
			: base (id, chance, parameters)
		{
			foreach (var keyValue in parameters)
			{
				switch (keyValue.Key)
				{
					case "HealthMul":
						this.healthMul = ParseDoublePercent(keyValue.Value);
						break;
					case "DamageReduce":
						this.damageReduce = ParseDoublePercent(keyValue.Value);
						break;
					case "VisualIds":
						this.visualIds = ParseIntList(keyValue.Value);
						break;
				}
			}
		}

		public override void OnUseHero (SharedGame game, SharedArenaUnit hero, List<SharedUnitTarget> targets, RequestHeroAbility data, HeroAbilityUpgradeTemplate upgrade)
		{
			var abilityEvent = CreateDefaultEvent(hero, 0);
			targets.ForEach(delegate(SharedUnitTarget target)
			                {
				// Targets with no dead unit behind their id are skipped.
				var newUnit = game.GetDeadUnit(target.ID, true);
				if (newUnit != null)
				{
					newUnit.ID = game.getNextUnitId();
					newUnit.TemplateID = BeardUtil.GetRandomEntryFromList(visualIds);
					// HP is set before MaxHP so the new maximum comes from the old one; for
					// example, MaxHP 400 with a parsed HealthMul of 0.5 gives 200/200.
					newUnit.HP = newUnit.MaxHP*healthMul;
					newUnit.MaxHP = newUnit.HP;
					var effect = CreateDefaultEffect(-1, 0);
					effect.DamageDiv = damageReduce;
					newUnit.AddEffect(effect);
					game.SpawnUnit(newUnit, data.SubID, UnitAppearType.ABILITY_SUMMON);
					abilityEvent.AddStatus(newUnit, effect);
				}
			});
			game.AddAbilityEvent(abilityEvent);
		}
	}
}

/*
 * On execution, plays the Special state and remembers the first reported target. When that
 * animation sends its custom event, the remembered enemy is destroyed if it still exists.
 */
using UnityEngine;

using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class BagelAbsorbAbility : UnitAbility
{

	DynamicUnit currentEnemy;

	protected override void OnInitialize()
	{
		base.OnInitialize();
		unit.SetCustomState("Special", OnSpecial);
	}

	protected override void OnExecution(AbilityEvent a)
	{
		unit.PlayCustomState("Special");

		UnitStatus unitForUpgrade = a.Targets[0];
		currentEnemy = (DynamicUnit)Game.instance.findUnitBuyInstanceId(unitForUpgrade.ID);
	}

	private void OnSpecial(AnimatorEventType type)
	{
		if(type == AnimatorEventType.custom && currentEnemy)
		{
			currentEnemy.DestroyUnit();
		}
	}
}

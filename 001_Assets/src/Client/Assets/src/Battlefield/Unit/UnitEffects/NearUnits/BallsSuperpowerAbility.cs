/*
 * At initialization, gives the unit an attack speed effect lasting 10000, sized by the skill's
 * corrected multiplier. The effect is ended when the unit's ball count changes to one.
 */
using UnityEngine;

public class BallsSuperpowerAbility : UnitAbility
{
	protected override void OnExecution(taltalia.abilities.events.AbilityEvent aEvent)
	{
		
	}

	protected override void OnInitialize()
	{
		base.OnInitialize();

		float calculatedSpeedUpPercent = getCorrectedSpeedMul();
		unit.AddEffect(new AttackSpeedupEffect(10000, unit, calculatedSpeedUpPercent));
		(unit as Balls).ballsCountChanged += ballsCountChanged;
	}

	void ballsCountChanged(int newCount)
	{
		if (newCount == 1)
		{
			var eff = unit.GetEffect(ConcreteBufType.AttackSpeedup);
			if (eff != null)
				eff.timeLeft = 0f;
		}
	}
}

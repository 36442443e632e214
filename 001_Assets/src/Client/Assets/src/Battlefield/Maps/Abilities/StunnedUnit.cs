/*
 * Removes the stunned unit from its race's unit list and makes its detection override return null.
 * Each frame it checks the unit's screen x and destroys the unit once, when it is 75 pixels past
 * the left edge for a Left race or past the right edge otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class StunnedUnit : BaseUnitBufEffect
{
	private bool _isUsed = false;

	public StunnedUnit(DynamicUnit unit, GameObject effectPrefab) : base(0f, unit, effectPrefab)
	{
		timeLeft++;
		unit.currentRace.created_units.Remove(unit);
		unit.OverrideDetection = () => { return null; };
	}

	public override ConcreteBufType type
	{
		get
		{
			return ConcreteBufType.DreaminessEffectBuf;
		}
	}

	public override void BufUpdate()
	{
		if (_isUsed)
		{
			return;
		}

		Vector3 pos = Camera.main.WorldToScreenPoint(unit.transform.position);

		float posX = pos.x;
		float delta = 75;
		if (unit.currentRace.direction == RaceDirection.Left)
		{
			posX += delta;
		}
		else
		{
			posX -= delta;
		}
		// Example: a Left unit at screen x -80 gives -5, which is at or below 0, so it is
		// destroyed; at -70 it gives 5 and stays.
		if (unit.currentRace.direction == RaceDirection.Left ? posX <= 0 : posX >= Screen.width)
		{
			_isUsed = true;
			unit.DestroyUnit();
		}
	}
}

/*
 * Measures and bounds a unit's x position relative to the two race gates.
 */
using UnityEngine;

public static class UnitPositionHelper
{
    

	static public float distanceToEnemyGuard(GroundUnit unit)
	{
		float currentPosX = Game.instance.battleField.GetPositionIntoBattlefield(unit.transform.position).x;
		float guardPosX = unit.currentRace.against_race.Gate.transform.position.x;

		// The sign is flipped per direction so the result is positive while the enemy gate is
		// still ahead.
		if (unit.getDirection() == RaceDirection.Right)
		{
			return guardPosX - currentPosX;
		}
		else {
			return currentPosX - guardPosX;
		}
	}

	static public float clampUnitPosition(float x, GroundUnit unit)
	{
		float leftPointX = unit.currentRace.Gate.transform.position.x;
		float rightPointX = unit.currentRace.against_race.Gate.transform.position.x;

		// The gates may lie in either order, so the clamp bounds are sorted first.
		if (leftPointX < rightPointX)
		{
			return Mathf.Clamp(x, leftPointX,rightPointX);
		}
		else
		{
			return Mathf.Clamp(x, rightPointX, leftPointX);	
		}

	}

}

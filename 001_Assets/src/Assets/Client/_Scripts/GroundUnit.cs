/*
 * Ground units take their facing from their race. Setting currentRace stores its direction and,
 * for anything but a Gate, mirrors the transform to match.
 */
using UnityEngine;

public class GroundUnit : BaseUnit
{
	protected Race _currentRace;

	public Race currentRace {
		get { return _currentRace;}
		set { 
			_currentRace = value;
			UnitDirection = _currentRace.direction;

			if (!(this is Gate))
				InitUnit ();
		}
	}

	protected RaceDirection UnitDirection;

	public RaceDirection getDirection ()
	{
		return UnitDirection;
	}

	protected override bool IsUndestroyable {
		get { return currentRace.IsUnitsUntouchable; }
	}

	public void InitUnit ()
	{
		updateAccordingToDirection ();
	}

	public void updateAccordingToDirection ()
	{
		// Keeps the x magnitude and takes the sign from the direction's integer value.
		transform.localScale =
			new Vector3 ((int)UnitDirection * Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
	}
}

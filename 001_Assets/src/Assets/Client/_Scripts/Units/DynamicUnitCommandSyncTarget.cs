/*
 * When started on a Pet, adds the unit with the stored instance id as its heading target; any
 * other unit only logs an error.
 */
using UnityEngine;

public class DynamicUnitCommandSyncTarget : DynamicUnitCommand
{
	public readonly int targetInstanceID;

	public DynamicUnitCommandSyncTarget (int targetInstanceID)
	{
		this.targetInstanceID = targetInstanceID;
	}

	public override void start (DynamicUnit unit)
	{
		Pet simple = unit as Pet;
		if(simple != null) {
			simple.addHeadingTarget(targetInstanceID);
		} else {
			Debug.LogError("not SimpleUnit");
		}
	}
}

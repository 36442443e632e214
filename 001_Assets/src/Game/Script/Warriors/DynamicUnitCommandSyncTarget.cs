/*
 * A unit command that, started on a SimpleUnit, looks up its target by instance id and syncs to
 * it. A missing target is logged and passed as null. Any other unit type only logs an error.
 */
using UnityEngine;

public class DynamicUnitCommandSyncTarget : DynamicUnitCommand
{
	public readonly int targetInstanceID;
	public DynamicUnitCommandSyncTarget(int targetInstanceID)
	{
		this.targetInstanceID = targetInstanceID;
	}

	override public void start(DynamicUnit unit)
	{
		var sUnit = unit as SimpleUnit;
		if(sUnit != null) {
			var targetUnit = sUnit.findUnitByInstanceId(targetInstanceID);
			if(targetUnit != null)
				sUnit.syncTarget(targetUnit);
			else {
				Debug.LogErrorFormat("unit({0}).syncTarget(id={1}) not found", unit.instanceId, targetInstanceID);
				sUnit.syncTarget(null);
			}
		} else {
			Debug.LogError("not SimpleUnit");
		}
	}
}

/*
 * A unit command that finds a unit by instance id through the SimpleUnit it starts on and hides
 * that unit under its mask. A non-SimpleUnit owner or a missing id only logs an error.
 */
using UnityEngine;

public class DynamicUnitCommandTunnelEnterTrigger : DynamicUnitCommand
{
	public readonly int targetInstanceID;
	public DynamicUnitCommandTunnelEnterTrigger(int targetInstanceID)
	{
		this.targetInstanceID = targetInstanceID;
	}

	override public void start(DynamicUnit unit)
	{
		var ownerUnit = unit as SimpleUnit;
		var triggerUnit = ownerUnit != null ? ownerUnit.findUnitByInstanceId(targetInstanceID) : null;
		if(triggerUnit != null) {
			var sUnit = triggerUnit.GetComponent<SimpleUnit>();
			sUnit.hideUnitUnderMask();
		} else {
			Debug.LogError("it's supposed that target unit is needed");
		}
	}
}

/*
 * Passes the unit with the stored instance id to a Pet's WormTunnel; a non-Pet unit only logs an
 * error.
 */
using UnityEngine;

public class DynamicUnitCommandTunnelEnterTrigger : DynamicUnitCommand
{
	public readonly int targetInstanceID;
	
	public DynamicUnitCommandTunnelEnterTrigger (int targetInstanceID)
	{
		this.targetInstanceID = targetInstanceID;
	}
	
	public override void start (DynamicUnit unit)
	{
		Pet simple = unit as Pet;
		if(simple != null) {
			DynamicUnit targetUnit = Game.instance.findUnitBuyInstanceId(targetInstanceID) as DynamicUnit;
			// Also false when the found unit is not a DynamicUnit, since the cast then yields
			// null.
			if(targetUnit) {
				simple.GetComponent<WormTunnel>().SetupTargetInTunnel(targetUnit);
			} else {
				Debug.LogError(base.ToString() + "inherited (" + this +"), target with instance id - " + targetInstanceID + " not found!" );
			}
		} else {
			Debug.LogError("not SimpleUnit");
		}
	}
}

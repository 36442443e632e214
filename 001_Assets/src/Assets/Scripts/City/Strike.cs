/*
 * Selecting this building strikes it as Unlocked; OnStrike only forwards to the base class.
 */
using UnityEngine;

public class Strike : BaseSelectableBuilding 
{
	public override void SelectBuilding(object additionalData = null)
	{
		StrikeBuilding(AdventureState.Unlocked);
	}
	
	protected override void OnStrike(AdventureState state)
	{
		base.OnStrike(state);
	}
}

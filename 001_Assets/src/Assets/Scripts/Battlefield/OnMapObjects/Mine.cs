/*
 * Opens the mine window, passing this building's id rather than the caller's data; strikes use the
 * base Pve setup.
 */
using UnityEngine;

public class Mine : BaseSelectableBuilding
{
	public override string windowName { get { return WindowNames.MineWindowContent; } protected set { base.windowName = value; } }
	
	public override void SelectBuilding(object additionalData = null)
	{
		base.SelectBuilding(id);
	}

	protected override void OnStrike(AdventureState state)
	{
		base.OnStrike(state);
	}
}

/*
 * Opens the reel scroll window with the caller's data and hands the window the content's
 * navigation.
 */
using UnityEngine;

public class Reel : BaseSelectableBuilding
{
	public override string windowName { get { return WindowNames.ReelWindowContent; } protected set { base.windowName = value; } }
	
	public override void SelectBuilding(object additionalData = null)
	{
		base.SelectBuilding(additionalData);
		scrollWindow.SetNavigation(scrollWindow.content.GetComponent<ReelWindowContent>().navigation);
	}
}

/*
 * Selecting it pushes the arena window onto the root layer instead of opening a scroll window.
 */
using UnityEngine;

public class Arena : BaseSelectableBuilding
{
	public override string windowName { get { return WindowNames.ArenaWindow; } protected set { base.windowName = value; } }

	public override void SelectBuilding(object additionalData = null)
	{
		App.instance.windowManager.PushWindow(windowName, WindowLayer.Root);
	}
}

/*
 * Selecting the wall pushes WallWindow on the top window layer, ignoring any data passed and
 * skipping the base selection.
 */
using UnityEngine;

public class Wall : BaseSelectableBuilding 
{
	public override string windowName 
	{
		get { return "WallWindow"; }
		protected set
		{
			base.windowName = value;
		}
	}
	
	public override void SelectBuilding(object additionalData = null)
	{
		App.instance.windowManager.PushWindow(windowName, WindowLayer.Top);
	}
}

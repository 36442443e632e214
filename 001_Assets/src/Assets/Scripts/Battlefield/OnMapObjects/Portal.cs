/*
 * Opens the assault window with its navigation and makes the window its own content parent.
 * Non-null additionalData also sets game type Pve and becomes the window's main root, cast as
 * BaseMap.
 */
using UnityEngine;

public class Portal : BaseSelectableBuilding
{
	public override string windowName { get { return WindowNames.AssaultWindowContent; } protected set { base.windowName = value; } }
	
	public override void SelectBuilding(object additionalData = null)
	{
		base.SelectBuilding();
		scrollWindow.SetNavigation(scrollWindow.content.GetComponent<AssaultWindowContent>().navigation);
		if (additionalData != null || additionalData is BaseMap)
        {
            BaseMap parent = additionalData as BaseMap;
			Profile.instance.GameType = BattlefieldType.Pve;

            scrollWindow.contentMainRoot = parent;
        }
		scrollWindow.contentParent = scrollWindow;
	}
}

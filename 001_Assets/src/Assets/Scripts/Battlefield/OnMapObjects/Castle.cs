/*
 * Opens the heroes scroll window and links its navigation and the window itself into the content.
 * When additionalData is non-null, it sets the content's map to that value cast as BaseMap.
 */
using UnityEngine;

public class Castle : BaseSelectableBuilding
{
	public override string windowName { get{ return WindowNames.HeroesWindowContent; } protected set { base.windowName = value;}}
	
	public override void SelectBuilding(object additionalData = null)
	{
		base.SelectBuilding(additionalData);
		HeroesWindowContent content = scrollWindow.content.GetComponent<HeroesWindowContent>();
		scrollWindow.SetNavigation(content.navigation);
		content.scrollWindow = scrollWindow;
		
		if (additionalData != null || additionalData is BaseMap)
		{
            BaseMap mapParent = additionalData as BaseMap;
			content.map = mapParent;
		}
	}
}

/*
 * Opens the raid window and, when additionalData is non-null, sets the raid content's map to that
 * value cast as BaseMap.
 */
using UnityEngine;

public class Catapult : BaseSelectableBuilding
{
	public override string windowName { get { return WindowNames.RaidWindowContent; } protected set { base.windowName = value; } }

	public override void SelectBuilding(object additionalData = null)
	{
		base.SelectBuilding(additionalData);

		if (additionalData != null || additionalData is BaseMap)
		{
			BaseMap parent = additionalData as BaseMap;
			scrollWindow.content.GetComponent<RaidWindowContent>().map = parent;
		}
	}
}

/*
 * Opens the shipyard screen when this building is selected from a city map: it fades the City
 * screen out of the given map object and pushes the ShipYard window.
 */
using UnityEngine;

public class Shipyard : BaseSelectableBuilding 
{
	public override string windowName 
	{
		get { return "ShipYard"; }
		protected set
		{
			base.windowName = value;
		}
	}
	
	public override void SelectBuilding(object additionalData = null) 
	{
		if (additionalData != null) 
		{
			if (additionalData is BaseMap) 
			{
				ShipYardSailButton.showWithDelay = true;
				BaseMap cityMap = (BaseMap)additionalData;
				App.instance.windowManager.ShowFadePopAndPushWindow(
					typeof(City).ToString(), cityMap.gameObject, windowName, string.Empty);
			}
		}
	}
}

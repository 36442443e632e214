/*
 * Opens the forge scroll window on selection and wires it up: the window takes the content's
 * navigation, and the content gets a back reference to the window plus the city map when one is
 * passed.
 */
using UnityEngine;

public class Treasury : BaseSelectableBuilding 
{
	public override string windowName 
	{
		get { return "ForgeWindowContent"; }
		protected set
		{
			base.windowName = value;
		}
	}
	
	public override void SelectBuilding(object additionalData = null) 
	{
		base.SelectBuilding(additionalData);
		ForgeWindowContent content = scrollWindow.content.GetComponent<ForgeWindowContent>();
		scrollWindow.SetNavigation(content.navigation);
		content.scrollWindow = scrollWindow;
		if(additionalData != null || additionalData is BaseMap)
		{
			BaseMap cityMap = additionalData as BaseMap;
			content.map = cityMap;
		}
	}
	
	protected override void OnStrike(AdventureState state)
	{
		base.OnStrike(state); 
	}
}

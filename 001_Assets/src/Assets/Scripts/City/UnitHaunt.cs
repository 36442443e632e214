/*
 * Opens the upgrade window for the unit that lives in this building, looked up by building id;
 * when the profile has no such unit, it logs an error and strikes the building with the state of
 * the level sharing that id.
 */
using UnityEngine;

public class UnitHaunt : BaseSelectableBuilding 
{
	public override string windowName 
	{
		get { return "UpgradeWindowContent"; }
		protected set
		{
			base.windowName = value;
		}
	}
	
	public override void SelectBuilding(object additionalData = null) 
	{
		UnitProfile unit = Profile.instance.GetUnitByBuildingId(id);
		if (unit != null) 
		{
			base.SelectBuilding();
			UpgradeWindowContent content = scrollWindow.content.GetComponent<UpgradeWindowContent>();
			content.setUnit(unit);

			UpgradeWindowContent upgradeContent = scrollWindow.content.GetComponent<UpgradeWindowContent>();
			upgradeContent.scrollWindow = scrollWindow;
		}
		else 
		{
			Debug.LogError("for selected building fount any habitant(id[" + id + "])");
			StrikeBuilding(Profile.instance.GetLevelById(id).state);
		}
	}
	
	protected override void OnStrike(AdventureState state)
	{
		base.OnStrike(state);
	}
}

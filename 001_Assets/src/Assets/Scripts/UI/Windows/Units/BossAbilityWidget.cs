/*
 * Shows a description panel for one boss ability when the ContextInfoButton base decides the info
 * is due. currentAbilityID picks which ability's name and text fill the panel.
 */
using UnityEngine;

public class BossAbilityWidget : ContextInfoButton 
{
	protected override void OnTimeToShowInfo()
	{
		InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("DescriptionPanel", this.transform, false, true);
		DescriptionPanel desccriptionPanel = infoPanel.GetComponent<DescriptionPanel>();
		
		desccriptionPanel.title.text = ItemText.getUnitAbilityName(currentAbilityID);
		desccriptionPanel.description.text = ItemText.getUnitAbilityDescription(currentAbilityID);
	}

	/// <summary>
	/// Set by BossEnslaveWindowContent.Start from the boss's AbilityIds, with one id per widget by
	/// array index.
	/// </summary>
	[HideInInspector]
	public int currentAbilityID;

	public override bool ignoreScroll
	{
		get
		{
			return false;
		}
	}
}

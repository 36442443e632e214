/*
 * Selecting it strikes at once with Unlocked, so the game type becomes Raid and no window opens.
 */
using UnityEngine;

public class Raid : BaseSelectableBuilding
{
	public override void SelectBuilding(object additionalData = null)
	{
        StrikeBuilding(AdventureState.Unlocked);
	}

	protected override void OnStrike(AdventureState state)
	{
		if (state == AdventureState.Unlocked)
		{
			Profile.instance.GameType = BattlefieldType.Raid;
		}
		
	}
}

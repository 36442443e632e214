/*
 * Opens the boss enslave window only when the profile has a boss for this level id, and hands that
 * boss to the window content; otherwise it just logs a warning. The map is not forwarded.
 */
using UnityEngine;

public class BossLair  : BaseSelectableBuilding
{
	public override string windowName { get { return WindowNames.BossEnslaveWindowContent; } protected set { base.windowName = value; } }
	
	public override void SelectBuilding(object additionalData = null)
	{
		BossProfile boss = Profile.instance.GetBossByLevelId(id);
		
		if (boss != null)
		{
			base.SelectBuilding();

			scrollWindow.content.GetComponent<BossEnslaveWindowContent>().setUnit(boss);
		}
		else
		{
			Debug.Log("Warning: not found boss for this location(id[" + id + "])");
			return;
		}
	}

	protected override void OnStrike(AdventureState state)
	{
		base.OnStrike(state);
	}
}

/*
 * Component behind a selectable map building. SelectBuilding opens the scroll window named by
 * windowName unless this instance already holds one. StrikeBuilding stores id as the current
 * level, picks a game type and launches a local game.
 */
using UnityEngine;

public class BaseSelectableBuilding : MonoBehaviour
{
	protected ScrollWindow scrollWindow;
	
	public virtual string windowName { get; protected set; }
	public int id { get; set; }
	public BaseMap parent { get; set; }
	
	public virtual void SelectBuilding(object additionalData = null)
	{
		if (scrollWindow != null)
		{
			return;
		}

		scrollWindow = App.instance.windowManager.PushScrollWindow(windowName, additionalData);
	}
	
	public void StrikeBuilding(AdventureState state)
	{
		Profile.instance.CurrentLevelId = id;

		if (state == AdventureState.Captured)
		{
			Profile.instance.GameType = BattlefieldType.Zombie;
		}
		else
		{
			OnStrike(state);
		}

		// Nothing launches without at least one selected unit; a hint is shown instead.
		if (Profile.instance.selectedUnits().Length > 0)
        {
			GameLauncher.startLocalGame(GameMode.SimpleGame);
        }
        else
        {
            Hint.instance.Show("MapWithoutUnitsHint");
        }
	}
	
	protected virtual void OnStrike(AdventureState state)
	{
		Profile.instance.GameType = BattlefieldType.Pve;
		Debug.Log(Profile.instance.GameType);
	}
}

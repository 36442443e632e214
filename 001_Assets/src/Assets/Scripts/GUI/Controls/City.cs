/*
 * Drives the town map screen: on start it switches the music to the town location and runs the
 * social logging check a second later, and its click handlers push the settings, resource, store,
 * achievement, chest and assault windows or move to the arena. Most handlers do nothing while an
 * info panel is open.
 */
using System.Collections;
using UnityEngine;

public class City : BaseMap
{
	#region Initialize And Update

	public Transform arenaButton;

    public override void Start()
    {
        base.Start ();
		SoundManager.instance.stopCurrentMusic();
		SoundManager.instance.setLocation("town");

		StartCoroutine(WaitBeforeSocial());
    }
	
	public override void Update()
    {
        base.Update ();
    }
	
	#endregion
	
	#region Actions
	
	public void OnPlayerClick()
	{
		SoundManager.instance.playEffect(SoundID.clickMenu);
	}
	
	public void OnSettingsClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		SoundManager.instance.playEffect(SoundID.clickMenu);
		App.instance.windowManager.PushWindow("SettingsWindow", WindowLayer.Top);
	}

	public void OnAddTeethButtonClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		App.instance.windowManager.PushWindow("TeethWindow", WindowLayer.PopUp);
	}

	public void OnIdolButtonClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		App.instance.windowManager.PushScrollWindow("AchieveWindowContent", StoreType.city);
	}

	public void OnArenaButtonClick()
	{
		Profile.instance.GameType = BattlefieldType.Pve;
		Profile.instance.Episode = 6;
		App.instance.windowManager.ShowFadePopAndPushWindow(typeof(City).ToString(), 
			gameObject, "ArenaScreen", "ArenaLoadingWindow_MoveUp");

		// Looked up right after the push, so this depends on the push having already created the
		// ArenaLoadingWindow.
		ArenaLoadingWindow arenaLoadingWindow = FindObjectOfType<ArenaLoadingWindow>();

		// worldPositionStays is true, so the arena button keeps its screen position while moving
		// into the loading window's container.
		arenaButton.SetParent(arenaLoadingWindow.buttonContainer, true);
		arenaLoadingWindow.button = arenaButton;

		ScreenNavigation.Hide();
	}

	public void OnAssaultButtonClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		ScrollWindow scrollWindow = App.instance.windowManager.PushScrollWindow("AssaultWindowContent");
		scrollWindow.SetNavigation(scrollWindow.content.GetComponent<AssaultWindowContent>().navigation);
		scrollWindow.contentParent = scrollWindow;
		scrollWindow.contentMainRoot = this;
	}
	
	public void OnChestsButtonClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		App.instance.windowManager.PushScrollWindow("ChestsWindowContent");
	}
	
	public void OnResourcesButtonClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;
		App.instance.windowManager.PushScrollWindow("StorageWindowContentWithPages");
	}
	
	public void OnStoreButtonClick()
	{
		if(InfoPanelsManager.instance.IsInfoPanel)return;

		// Tablets get the full store layout, other devices the small one.
		if (Device.IsTablet())
		    App.instance.windowManager.PushScrollWindow("StoreWindowContentWithPages", StoreType.city);
		else
			App.instance.windowManager.PushScrollWindow("StoreWindowContentWithPagesSmall", StoreType.city);
	}
	
	#endregion

	/// <summary>
	/// Waits one second after Start before asking for the social logging check.
	/// </summary>
	IEnumerator WaitBeforeSocial ()
	{
		yield return new WaitForSeconds(1.0f);
		SocialLogging.instance.CheckSocialLogging();
	}
}

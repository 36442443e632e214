/*
 * Arena menu screen built on the zoomable map. On start it sets the menu music and shows the
 * rate-us hint outside the tutorial. One second later it runs social logging and reports the menu
 * as loaded. The city and map buttons fade to those screens and move the pressed button into the
 * loading window. The other buttons push scroll windows and do nothing while an info panel is
 * open.
 */
using System.Collections;
using UnityEngine;

public class ArenaScreen : BaseMap
{
	public Transform cityButton;
	public Transform mapButton;
	
	public override void Start()
	{
		base.Start();
		SoundManager.instance.setLocation("mainMenu");
		StartCoroutine(WaitBeforeSocial());

		if((!Tutorial.inProgress))
		{
			RateUsController.instance.ShowHint();
		}
	}

	private IEnumerator WaitBeforeSocial()
	{
		yield return new WaitForSeconds(1.0f);
		SocialLogging.instance.CheckSocialLogging();
		GameDataFilesUpdater.menuLoaded();
	}

	public override void Update()
	{
		base.Update();
	}
	
	public void OnCityButtonClick()
	{
		Profile.instance.GameType = BattlefieldType.Pve;
		Profile.instance.Episode = 6;
		App.instance.windowManager.ShowFadePopAndPushWindow(
			"City",
			gameObject, "City",
			"ArenaLoadingWindow_MoveDown");

		// Needs an ArenaLoadingWindow in the scene right after the fade call; the button is
		// reparented and keeps its world position.
		ArenaLoadingWindow window = FindObjectOfType<ArenaLoadingWindow>();
		cityButton.SetParent(window.buttonContainer, true);
		window.button = cityButton;
		ScreenNavigation.Hide();
	}
	
	public void OnMapButtonClick()
	{
		Profile.instance.GameType = BattlefieldType.Pve;
		Profile.instance.Episode = Profile.instance.actualEpisode;
		// Window and scene names come from the episode, e.g. episode 3 opens Map3.
		string windowName = "Map" + Profile.instance.Episode;
		App.instance.windowManager.ShowFadePopAndPushWindow(
			windowName,
			gameObject, windowName,
			"ArenaLoadingWindow_MoveUp");
		ArenaLoadingWindow window = FindObjectOfType<ArenaLoadingWindow>();
		mapButton.SetParent(window.buttonContainer, true);
		window.button = mapButton;
		ScreenNavigation.Hide();
	}
	
	public void OnAssaultButtonClick()
	{
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}

		// Same setup as Portal's, but with this screen as main root and the game type left
		// unchanged.
		ScrollWindow window = App.instance.windowManager.PushScrollWindow(WindowNames.AssaultWindowContent, null);
		window.SetNavigation(window.content.GetComponent<AssaultWindowContent>().navigation);
		window.contentParent = window;
		window.contentMainRoot = this;
	}
	
	public void OnChestsButtonClick()
	{
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}

		App.instance.windowManager.PushScrollWindow(WindowNames.ChestsWindowContent, null);
	}
	
	public void OnAchieveButtonClick()
	{
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}

		App.instance.windowManager.PushScrollWindow(WindowNames.AchieveWindowContent, StoreType.city);
	}
	
	public void OnResourcesButtonClick()
	{
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}

		App.instance.windowManager.PushScrollWindow(WindowNames.StorageWindowContentWithPages, null);
	}
	
	public void OnStoreButtonClick()
	{
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}

		// Tablets get the paged store and other devices get the small one.
		App.instance.windowManager.PushScrollWindow(Device.IsTablet() ? WindowNames.StoreWindowContentWithPages : WindowNames.StoreWindowContentWithPagesSmall, StoreType.city);
	}
}

/*
 * Decides when to show social panels. It checks once per calendar day through a PlayerPrefs
 * day-of-year value, and also reacts to the AllFriendsLoaded event while a social network is
 * logged in.
 */
using System;
using UnityEngine;

public class SocialLogging
{
	private static SocialLogging __instance;

	public static SocialLogging instance {
		get {
			return __instance;
		}
	}

	private readonly string currentDayKey = "CURRENT_DAY";
	
	/// <summary>
	/// Subscribes to AllFriendsLoaded. Destroy removes the same listener.
	/// </summary>
	public SocialLogging()
	{
		FBEngine.dispatcher.addEventListener (FBEngine.FBEvents.AllFriendsLoaded, AllFriendsLoaded);
	}

	public void Destroy ()
	{
		FBEngine.dispatcher.removeEventListener (FBEngine.FBEvents.AllFriendsLoaded, AllFriendsLoaded);
	}

	public static void init()
	{
		__instance = new SocialLogging();
	}


	/// <summary>
	/// When no day is saved yet, GetInt returns 0, and DayOfYear is never 0, so the first check
	/// always shows the window. Only the day of year is compared, so the same date in another year
	/// counts as already seen.
	/// </summary>
	public void CheckSocialLogging()
	{
		int currentDay = DateTime.Now.DayOfYear;
		int savedDay = PlayerPrefs.GetInt(currentDayKey);

		if (savedDay != currentDay)
		{
			ShowSocialWindow();
		}

		PlayerPrefs.SetInt(currentDayKey, currentDay);
	}

	/// <summary>
	/// Opens the connecting panel only when logged in and no SocialConnectingPanel already exists
	/// in the scene.
	/// </summary>
	void AllFriendsLoaded()
	{
		var isLogedIn = SocialManager.instance.IsLoggedIn;

		if (isLogedIn)
		{
			var connectingPanel = UnityEngine.Object.FindObjectOfType<SocialConnectingPanel>();

			if (connectingPanel == null)
			{
				ShowSocialPanel("SocialConnectingPanel");
			}
		}
	}

	void ShowSocialWindow()
	{
		if (ScrollWindow.instance != null)
			return;

		ShowSocialPanel("SocialStartPanel");
	}

	void ShowSocialPanel(string panelName)
	{
	}
}

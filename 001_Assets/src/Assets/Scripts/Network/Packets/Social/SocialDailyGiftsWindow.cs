/*
 * Keeps the time the gifts window last appeared in PlayerPrefs and allows it again once 24 hours
 * have passed.
 */
using System;
using UnityEngine;

public class SocialDailyGiftsWindow
{
	private const string GiftsDateKey = "lastTimeGiftAppeared";

	private static double hoursForGifts = 24.0;

	public static bool CanShow()
	{
		bool result = false;
		string lastGiftsDateToString = GetLastGiftsDateToString();
		// With no saved date, stores now and returns false, so the first chance comes a day later.
		// A true result does not touch the date, so it stays true until UpdateLastGiftsDate runs.
		if (string.IsNullOrEmpty(lastGiftsDateToString))
		{
			UpdateLastGiftsDate();
		}
		else
		{
			DateTime d = DateTime.Parse(lastGiftsDateToString);
			double totalHours = (DateTime.Now - d).TotalHours;
			if (totalHours >= hoursForGifts)
			{
				result = true;
			}
		}
		return result;
	}

	public static void ResetSavedDate()
	{
		PlayerPrefs.DeleteKey("lastTimeGiftAppeared");
	}

	public static void UpdateLastGiftsDate()
	{
		PlayerPrefs.SetString("lastTimeGiftAppeared", DateTime.Now.ToString());
	}

	private static string GetLastGiftsDateToString()
	{
		return PlayerPrefs.GetString("lastTimeGiftAppeared");
	}
}

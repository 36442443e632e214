/*
 * Reports whether actualAppVersion is not newer than currentVersion by comparing their
 * dot-separated integer parts from left to right.
 */
using System;
using UnityEngine;

public static class VersionComparer
{
	public static bool compareVersions(string actualAppVersion, string currentVersion)
	{
		Debug.LogFormat("actualAppVersion={0}, currentVersion={1}", actualAppVersion, currentVersion);
		try
		{
			string[] actualParts = actualAppVersion.Split('.');
			string[] currentParts = currentVersion.Split('.');
			int partCount = Mathf.Min(actualParts.Length, currentParts.Length);
			// Only the parts both strings have are compared. "1.4" against "1.3.9" gives false,
			// "1.2" against "1.2.5" gives true, and a part that fails to parse is logged and gives
			// true.
			for (int i = 0; i < partCount; i++)
			{
				int actualPart = int.Parse(actualParts[i]);
				int currentPart = int.Parse(currentParts[i]);
				if (actualPart > currentPart)
				{
					return false;
				}
				if (actualPart < currentPart)
				{
					return true;
				}
			}
		}
		catch (Exception)
		{
			Debug.LogErrorFormat("error in version comparer: actualAppVersion={0}, currentVersion={1}", actualAppVersion, currentVersion);
		}
		return true;
	}
}

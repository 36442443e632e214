using System;
using UnityEngine;

public static class VersionComparer
{
	public static bool compareVersions(string actualAppVersion, string currentVersion)
	{
		Debug.LogFormat("actualAppVersion={0}, currentVersion={1}", actualAppVersion, currentVersion);
		try
		{
			string[] array = actualAppVersion.Split('.');
			string[] array2 = currentVersion.Split('.');
			int num = Mathf.Min(array.Length, array2.Length);
			for (int i = 0; i < num; i++)
			{
				int num2 = int.Parse(array[i]);
				int num3 = int.Parse(array2[i]);
				if (num2 > num3)
				{
					return false;
				}
				if (num2 < num3)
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

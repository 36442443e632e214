/*
 * Reads a text asset from Resources by path, logging and returning null when it is missing.
 */
using UnityEngine;

public static class ResourceLoader
{
	public static string loadText(string resourcesPath)
	{
		TextAsset asset = Resources.Load<TextAsset>(resourcesPath);
		if (asset == null)
		{
			Debug.LogError("text resource not found: " + resourcesPath);
			return null;
		}
		return asset.text;
	}
}

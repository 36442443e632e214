using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Utils
{
	// "12 500": groups of three digits, as the resource labels show counts
	public static string formatCountText(int count)
	{
		return count.ToString("#,0", new System.Globalization.NumberFormatInfo { NumberGroupSeparator = " " });
	}

	// downloaded data files (static.json, sounds, images) live under the application's cache folder
	public static string GetCachedAssetsPath(string file)
	{
		return Path.Combine(Application.temporaryCachePath, file);
	}

	public static string GetCachedAssetsPathForWWW(string file)
	{
		return "file://" + GetCachedAssetsPath(file);
	}

	public static string GetStreamingAssetsPath(string file)
	{
		string path = Path.Combine(Application.streamingAssetsPath, file);
		return path.Contains("://") ? path : "file://" + path;
	}

	// "Root/Parent/Object" for scene objects and components, the name otherwise
	public static string createFullNameOfObject(this Object obj)
	{
		if (obj == null) return "null";
		Transform transform = obj is GameObject ? ((GameObject)obj).transform : obj is Component ? ((Component)obj).transform : null;
		if (transform == null) return obj.name;
		List<string> names = new List<string>();
		for (Transform t = transform; t != null; t = t.parent) names.Insert(0, t.name);
		return string.Join("/", names.ToArray());
	}
}

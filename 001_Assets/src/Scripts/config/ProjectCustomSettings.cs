/*
 * Loads the project's settings by reading the text resource config/settings and parsing it as
 * JSON.
 */
using UnityEngine;

public class ProjectCustomSettings
{
	public bool useAPKExpansionFiles;

	public static string getDataFile()
	{
		return "config/settings";
	}

	public static ProjectCustomSettings loadCustomSettings()
	{
		string text = ResourceLoader.loadText(getDataFile());
		return Json.ToObject<ProjectCustomSettings>(text);
	}
}

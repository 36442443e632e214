/*
 * Lists the PvE levels of the current episode as rows under content, using its first child as a
 * reused template. Start hooks ReturnToDefault to the window's close callback, keeps the template
 * and loads episode 1. SetMapNumber then sets the profile episode, destroys every row except the
 * template, and fills the list.
 */
using UnityEngine;
using System;

public class DeveloperMenuPanel : MonoBehaviour
{
	public RectTransform content;

	private GameObject prototype;

	[SerializeField]
	private DeveloperWindow _main;

	public void Start()
	{
		_main.OnCloseDevelopWindow = ReturnToDefault;
		prototype = content.GetChild(0).gameObject;
		SetMapNumber(1);
	}

	public void SetMapNumber(int num)
	{
		Profile.instance.Episode = num;
		clearList();
		fillLevelsList();
	}

	private void fillLevelsList()
	{
		LevelProfile[] pveLevelByEpisode = Profile.instance.GetPveLevelByEpisode();
		int levelCount = pveLevelByEpisode.Length;
		DevLevelItem component = prototype.GetComponent<DevLevelItem>();
		// The template itself becomes the row for the first level, so an episode with no levels
		// would throw here on index 0.
		component.id = "id " + pveLevelByEpisode[0].basedata.id;
		component.index = "Level 1";
		component.description = string.Empty + pveLevelByEpisode[0].state;
		for (int i = 1; i < levelCount; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(prototype);
			gameObject.transform.SetParent(content);
			gameObject.transform.localScale = Vector3.one;
			DevLevelItem levelItem = gameObject.GetComponent<DevLevelItem>();
			levelItem.id = "id " + pveLevelByEpisode[i].basedata.id;
			levelItem.index = "Level " + (i + 1);
			levelItem.description = string.Empty + pveLevelByEpisode[i].state;
		}
	}

	private void clearList()
	{
		for (int i = 0; i < content.childCount; i++)
		{
			if (!(content.GetChild(i) == prototype.transform))
			{
				// Destroy takes effect at the end of the frame, so childCount does not shrink
				// while this loop runs and every non-template row is visited.
				UnityEngine.Object.Destroy(content.GetChild(i).gameObject);
			}
		}
	}

	private void ReturnToDefault()
	{
		// Closing the window always leaves the profile on episode 6, whatever episode was browsed.
		Profile.instance.Episode = 6;
	}
}

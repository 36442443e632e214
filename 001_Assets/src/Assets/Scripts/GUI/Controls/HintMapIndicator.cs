/*
 * Shows only the map icon for the current episode; episode 1 maps to index 0, and out-of-range
 * episodes fall back to index 0.
 */
using UnityEngine;

public class HintMapIndicator : MonoBehaviour 
{
	public GameObject[] mapIcons;

	void Start()
	{
		int mapIndex = Profile.instance.Episode - 1;
		if(mapIndex < 0 || mapIndex >= mapIcons.Length)
		{
			mapIndex = 0;
		}
		
		for(int i = 0; i < mapIcons.Length; ++i)
		{
			mapIcons[i].SetActive(mapIndex == i);
		}
	}
}

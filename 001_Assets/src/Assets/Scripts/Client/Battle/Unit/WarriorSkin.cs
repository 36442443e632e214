/*
 * Activates one skin child under each skin parent, chosen from the unit's level relative to its
 * maximum level, when the component starts.
 */
using System.Collections.Generic;
using UnityEngine;

public class WarriorSkin : MonoBehaviour
{
	const int SKIN_STEP_PER_LEVEL = 6;

	[SerializeField]
	List<Transform> SkinParents = new List<Transform>();

	public void UpdateView()
	{
		var info = GetComponent<DynamicUnit>();
		
		int currentLevel = info.currentProfile.Level;

		int maxLevel = Profile.instance.GetUnitById(info.id).StatMaxLevel; 
		
		// Integer math maps levels onto skins: with a maximum of 10, level 1 gives 0/10 + 1 = 1
		// and level 10 gives 45/10 + 1 = 5.
		int skinIndex = (SKIN_STEP_PER_LEVEL - 1) * (currentLevel - 1) / maxLevel + 1;

		foreach(var skinType in SkinParents)
		{
			for (int i = 0; i < skinType.childCount; i++)
			{
				skinType.GetChild(i).gameObject.SetActive(false);
			}

			skinType.GetChild(skinIndex - 1).gameObject.SetActive(true);
		}    
	}

	void Start()
	{
		UpdateView();
	}
}

/*
 * Lays out one chest entry per chest profile that has a race. The scene's template item is reused
 * for the first entry and cloned beside the template for the rest, and each entry is paired with
 * the chest animation at the same position.
 */
using UnityEngine;

public class ChestsWindowContent : ScrollWindowContent {
	public GameObject raceChestItem;
	public GameObject[] chestAnimations;
	

	void Awake () {
		// All animations start hidden; assigning one to an item does not activate it here.
		foreach(GameObject go in chestAnimations) {
			go.SetActive(false);
		}
		
		int idx = 0;
		// idx counts only race chests, so chestAnimations needs at least as many entries as there
		// are such profiles.
		for(int i = 0; i < Profile.instance.chestProfiles.Length; i++) {
			if (Profile.instance.chestProfiles [i].info.race != RaceKind.None) {
				
				if (idx == 0) { // первый предмет
					ChestsWindowItem cwi = raceChestItem.GetComponent<ChestsWindowItem> ();
					cwi.chestId = Profile.instance.chestProfiles [i].info.id;
					cwi.chestAnimation = chestAnimations [idx];
				} else {
					GameObject item = (GameObject)Instantiate (raceChestItem);
					item.name = "Item" + idx;
					item.transform.SetParent (raceChestItem.transform.parent, false);
					ChestsWindowItem cwi = item.GetComponent<ChestsWindowItem> ();
					cwi.chestId = Profile.instance.chestProfiles [i].info.id;
					cwi.chestAnimation = chestAnimations [idx];
				}
				
				idx++;
			}
		}
	}
}

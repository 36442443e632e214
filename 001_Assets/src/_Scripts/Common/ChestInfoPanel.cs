/*
 * Fills up to three preview slots with icons for a chest's possible rewards, then widens the
 * background to fit the shown slots.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestInfoPanel : MonoBehaviour
{
	public RectTransform background;
	public GameObject[] items;
	public Image[] icons;
	public Text[] labels;
	public Sprite[] iconSprites;
	
	[HideInInspector]
	public int chestId;
	[HideInInspector]
	public Reward reward;

	// Use this for initialization
	void Start ()
	{
		for(int i = 0; i < items.Length; i++)
		{
			items[i].SetActive(false);
		}

		ChestProfile chest = Profile.instance.GetChestProfileById(chestId);
		int count = 0;

		for(int i = 0; i < reward.win.Count; i++)
		{
			// A resource of kind None stops setup here, leaving the later slots hidden and the
			// background width unchanged.
			if (reward.win[i].resource.kind == ResourceKind.None) {
				Debug.LogError ("Failed resorce: " + reward.win[i].resource);
				return;
			}

			// Kinds at or above SpecialChest are looked up as unit ids. An unavailable unit is
			// skipped unless the chest is premium.
			if(reward.win[i].resource.kind >= ResourceKind.SpecialChest) {
				UnitProfile unit = Profile.instance.GetUnitById((int)reward.win[i].resource.kind);
				if (unit != null && !unit.available && !chest.isPremiumChest) {
					continue;
				}

				int unitRace = (int)unit.Race;
				
				// Race 6 uses sprite 0, races 1 to 3 use the sprite at their own index, and any
				// other race uses sprite 4.
				if(unitRace == 6) {
					icons[count].sprite = iconSprites[0];
				} else if(unitRace >= 1 && unitRace <= 3) {
					icons[count].sprite = iconSprites[unitRace];
				} else {
					icons[count].sprite = iconSprites[4];
				}
			} else {
				icons[count].sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)reward.win[i].resource.kind);	
			}

			labels[count].text = "?";
			items[count].SetActive(true);

			count++;
			if (count == 3) {
				break;
			}
		}

		// A premium chest always shows three slots, and it pads any empty ones with sprite 4.
		if (count < 3 && chest.isPremiumChest) {
			for (int i = count; i < 3; i++) {
				icons [i].sprite = iconSprites [4];
				labels [i].text = "?";
				items [i].SetActive (true);
			}
			count = 3;
		}

		// Three slots give 3*210 + 2*26 + 80 = 762.
		float size = count * 210 + (count - 1) * 26 + 80;
		RectTransformUtils.SetWidth(background, size);
	}
}

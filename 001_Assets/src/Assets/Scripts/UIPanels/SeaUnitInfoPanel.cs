/*
 * Fills a sea unit's info panel once in Start from seaUnit, which must be assigned beforehand;
 * when it is null the panel is left untouched. Stats are rounded to integers, and speed and range
 * are shown as five stars lit by thresholds.
 */
using UnityEngine;
using UnityEngine.UI;

public class SeaUnitInfoPanel : MonoBehaviour {

	public Text title;
	public Text description;
	public Text attack;
	public Text hp;
    public GameObject[] attackSpeedStars;
    public GameObject[] rangeStars;
    public Text speed;
    public GameObject abilityIconObject;

	[HideInInspector]
	public SeaUnitInfo seaUnit;


	void Start() {
		if (seaUnit != null) {
			title.text = ItemText.getUnitName(seaUnit.id);
			description.text = ItemText.getUnitDescription(seaUnit.id);

			float seaAttack = seaUnit.attack;
			float seaHp = seaUnit.hp;
			float seaSpeed = seaUnit.attackSpeed;
			float seaRange = seaUnit.range;

			attack.text = "" + (int)Mathf.Round(seaAttack);
			hp.text = "" + (int)Mathf.Round(seaHp);

            // The first star lights for any non-negative value; a speed of 0.85 lights stars 0 to
            // 2.
            attackSpeedStars[0].SetActive(seaSpeed >= 0);
            attackSpeedStars[1].SetActive(seaSpeed >= 0.7f);
            attackSpeedStars[2].SetActive(seaSpeed >= 0.8f);
            attackSpeedStars[3].SetActive(seaSpeed >= 0.9f);
            attackSpeedStars[4].SetActive(seaSpeed >= 1f);

            // A range of 5 meets the thresholds 0, 2 and 4, lighting three stars.
            rangeStars[0].SetActive(seaRange >= 0);
            rangeStars[1].SetActive(seaRange >= 2);
            rangeStars[2].SetActive(seaRange >= 4);
            rangeStars[3].SetActive(seaRange >= 7);
            rangeStars[4].SetActive(seaRange >= 10);

            // When there is no sprite for the ability, the Image is disabled instead of keeping
            // its current look.
            abilityIconObject.SetActive(true);
            var rareIcon = SpriteLoader.instance.getSprite(SpriteType.abilityIcon, seaUnit.abilityId);
            if (rareIcon != null) {
                this.abilityIconObject.GetComponent<Image>().sprite = rareIcon;
            } else {
                this.abilityIconObject.GetComponent<Image>().enabled = false;
            }
		}
	}

}

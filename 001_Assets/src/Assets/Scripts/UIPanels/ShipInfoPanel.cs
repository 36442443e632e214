/*
 * Fills the ship info panel once in Start from the profile's shipyard. It shows the body name and
 * description keyed by the level of ability 8050, the current attack and hp, star ratings, and up
 * to two ability slots. The abilities, abilityIcons and slots arrays are parallel and indexed
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipInfoPanel : MonoBehaviour {

    public Text title;
    public Text description;
    public Text attack;
    public Text hp;
    public GameObject[] attackSpeedStars;
    public GameObject[] rangeStars;
    public GameObject[] abilities;      // max 2 ability
    public Image[] abilityIcons;
    public GameObject line;              // если нет способностей, поправить отступ

    void Start() {
        title.text = ItemText.getShipBodyName(Profile.instance.shipYard.GetAbilityLevel(8050));
        description.text = ItemText.getShipBodyDescription(Profile.instance.shipYard.GetAbilityLevel(8050));

        ShipAbilitySkills skills = Profile.instance.shipYard.GetCurrentSkills();

        float attackCount = skills.attack;
        float hpCount = skills.hp;

        attack.text = "" + (int)Mathf.Round(attackCount);
        hp.text = "" + (int)Mathf.Round(hpCount);

        // Star i lights when the stat meets grade i, so each star array must have at most five
        // entries to match the grades; an arrow speed of 10 meets 0, 7 and 9 and lights three
        // stars.
        float[] arrowSpeedGrade = { 0, 7, 9, 11, 13 };    // arrowSpeed
        for (int i = 0; i < attackSpeedStars.Length; i++) {
            attackSpeedStars[i].SetActive(skills.arrowSpeed >= arrowSpeedGrade[i]);
        }
        float[] rangeGrade = { 0, 2, 4, 7, 10 };    // range
        for (int i = 0; i < rangeStars.Length; i++) {
            rangeStars[i].SetActive(skills.range >= rangeGrade[i]);
        }

        int[] slots = { 8990, 8991 }; // Id смены. Если нужно будет добавить еще слот, то просто добавляете его Id в этот массив.
        bool isFounded = false;
        // An enabled slot with an ability gets the sprite keyed ability_level, so ability 12 at
        // level 3 gives "12_3". An enabled but empty slot loses its icon, and a disabled slot
        // loses the whole ability object; the destroyed entries are nulled.
        for (int i = 0; i < slots.Length; i++) {
            if (Profile.instance.shipYard.IsSlotEnabled(slots[i])) {
                int ability = Profile.instance.shipYard.GetSlotAbility(slots[i]);
                if (ability > 0) {
                    int shipAbilityLevel = Profile.instance.shipYard.GetAbilityLevel(ability);
                    string abilityKey = ability.ToString() + "_" + shipAbilityLevel;
                    abilityIcons[i].sprite = SpriteLoader.instance.getSprite(SpriteType.shipAbilityIcon, abilityKey);
                } else {
                    Destroy(abilityIcons[i].gameObject);
                    abilityIcons[i] = null;
                }
                isFounded = true;
            } else {
                Destroy(abilities[i]);
                abilities[i] = null;
            }
        }
        // The line moves 70 units down only when every slot is disabled; an enabled empty slot
        // still counts as found.
        if (isFounded == false) {
            line.transform.localPosition += new Vector3(0f, -70f, 0f);
        }
    }
}

/*
 * Fills a unit or boss info panel once in Start from unit, which must be set beforehand. Stats are
 * rounded, and speed and range become five threshold stars. The icon and the level text depend on
 * whether the id is a boss, ability icons are cloned from one template, and the three stone prices
 * are shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitInfoPanel : MonoBehaviour {

    public Text title;
    public Text level;
    public Text attack;
    public Text hp;
    public Text armor;
    public GameObject[] attackSpeedStars;
    public GameObject[] rangeStars;
    public HorizontalLayoutGroup abilityIcons;
    public GameObject abilityIconObject;
    public Text purpleStones;            // легендарные камни
    public Text blueStones;              // редкие камни
    public Text greenStones;             // обычные камни
    public Image raceIcon;
    public GameObject iconFinger;

    private bool _isBossPanel;

    [HideInInspector]
    public BaseUnitProfile unit;

    void Start() {
        _isBossPanel = UnitType.isBoss(unit.Id);

        title.text = ItemText.getUnitName(unit.Id);

        float attackCount = unit.StatAttack;
        float hpCount = unit.StatHP;
        float armorCount = unit.StatArmor;
        float attackSpeedCount = unit.StatAttackSpeed;
        float rangeCount = unit.StatAttackRange;

        attack.text = "" + (int)Mathf.Round(attackCount);
        hp.text = "" + (int)Mathf.Round(hpCount);
        armor.text = "" + (int)Mathf.Round(armorCount);

        // An attack speed of 1.0 meets 0, 0.5 and 0.9 and lights three stars.
        attackSpeedStars[0].SetActive(attackSpeedCount >= 0);
        attackSpeedStars[1].SetActive(attackSpeedCount >= 0.5f);
        attackSpeedStars[2].SetActive(attackSpeedCount >= 0.9f);
        attackSpeedStars[3].SetActive(attackSpeedCount >= 1.4f);
        attackSpeedStars[4].SetActive(attackSpeedCount >= 2.1f);

        rangeStars[0].SetActive(rangeCount >= 0);
        rangeStars[1].SetActive(rangeCount >= 2);
        rangeStars[2].SetActive(rangeCount >= 4);
        rangeStars[3].SetActive(rangeCount >= 7);
        rangeStars[4].SetActive(rangeCount >= 10);

        // Must run before the icon check below, because it sets raceIcon.sprite.
        SetupBossAndUnitDifference();

        // A missing sprite hides the icon and logs an error.
        if (raceIcon.sprite == null) {
            raceIcon.gameObject.SetActive(false);
            Debug.LogError("Icon not supported for race " + unit.Race);
        }

        // Index 0 reuses the template Image, and each further ability clones it under the same
        // parent. With no abilities the template is left as it is, and a missing sprite keeps
        // whatever the image already had.
        int[] abilityIds = unit.AbilityIds;
        for (int i = 0; i < abilityIds.Length; i++) {
            Image icon;
            if (i == 0) {
                icon = abilityIconObject.GetComponent<Image>();
            } else {
                GameObject clone = Instantiate(abilityIconObject);
                clone.name = "Icon" + i;
                clone.transform.SetParent(abilityIconObject.transform.parent, false);
                icon = clone.GetComponent<Image>();
            }

            Sprite rareIcon = SpriteLoader.instance.getSprite(SpriteType.abilityIcon, abilityIds[i]);
            if (rareIcon != null) {
                icon.sprite = rareIcon;
            }
        }

        abilityIcons.childForceExpandWidth = true;
        abilityIcons.childForceExpandWidth = false;

        // Price1 fills the blue label, Price2 the green and Price3 the purple.
        blueStones.text = (int)Mathf.Round(unit.Price1) + ("");
        greenStones.text = (int)Mathf.Round(unit.Price2) + ("");
        purpleStones.text = (int)Mathf.Round(unit.Price3) + ("");
    }

    /// <summary>
    /// Bosses use their id as the icon name and hide the finger; units use race plus Info and show
    /// their level, which bosses leave unset.
    /// </summary>
    void SetupBossAndUnitDifference() {
        string iconName = string.Empty;
        SpriteType spriteType;

        if (_isBossPanel) {
            iconName = unit.Id.ToString();
            spriteType = SpriteType.infoBossIcon;
            iconFinger.SetActive(false);
        } else {  // unit
            iconName = unit.Race + "Info";
            spriteType = SpriteType.raceUnitIcon;
            level.text = unit.Level.ToString();
        }

        raceIcon.sprite = SpriteLoader.instance.getSprite(spriteType, iconName);
        raceIcon.SetNativeSize();
    }
}

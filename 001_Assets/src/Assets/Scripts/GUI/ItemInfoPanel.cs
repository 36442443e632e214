/*
 * Fills a detail panel from the item in item, which must be set before Start runs. Icons are
 * toggled by item kind and hero kind. Main stats are shown for the item's current level, and each
 * secondary stat row appears only when its rounded value is positive. Text comes from ItemText and
 * Strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoPanel : MonoBehaviour 
{
    /// <summary>
    /// Hidden in the inspector, so the code that creates the panel must assign it.
    /// </summary>
    [HideInInspector] public ItemProfile item;
	
	public GameObject helmetIcon, shieldIcon, weaponIcon;
	public GameObject warriorIcon, mageIcon, rangerIcon;
	
	public Text title;
	public GameObject[] stars;
	
	public GameObject paramAttCell;
	public GameObject paramHpCell;
	public GameObject paramArmorCell;

	public Text level;
	public Text attack;
	public Text hp;
	public Text armor;
	
	public GameObject secParamCD;
	public GameObject secParamCritCh;
	public GameObject secParamEvade;
	public GameObject secParamAttSpd;
	public GameObject secParamAtt;
	public GameObject secParamHp;
	public GameObject secParamArmor;
	
	public Text secondCooldown;
	public Text secondCritChance;
	public Text secondEvade;
	public Text secondAttSpd;
	public Text secondAttack;
	public Text secondHp;
	public Text secondArmor;

    public Text needLvlLabel;


    // Use this for initialization
    void Start()
    {
        //helmet, shield, weapon
        helmetIcon.SetActive(item.info.kind == ItemKind.Helmet);
        // The Armor kind is shown with the shield icon.
        shieldIcon.SetActive(item.info.kind == ItemKind.Armor);
        weaponIcon.SetActive(item.info.kind == ItemKind.Weapon);

        //heroKind
        warriorIcon.SetActive(item.info.heroKind == HeroKind.Warrior);
        mageIcon.SetActive(item.info.heroKind == HeroKind.Mage);
        rangerIcon.SetActive(item.info.heroKind == HeroKind.Ranger);

        // Weapons show attack only. Armor shows hp and armor. Helmets show hp only.
        paramAttCell.SetActive(item.info.kind == ItemKind.Weapon);
        paramArmorCell.SetActive(item.info.kind == ItemKind.Armor);
        paramHpCell.SetActive(item.info.kind == ItemKind.Armor || item.info.kind == ItemKind.Helmet);

        //title
        title.text = ItemText.getItemName(item.info.id);

        //rarity
        for (int i = 0; i < stars.Length; i++)
        {
            // Rarity r turns on the first r stars, e.g. rarity 3 turns on indices 0, 1 and 2.
            // Stars beyond the array length are ignored.
            stars[i].SetActive(item.info.rarity - 1 >= i);
        }

        ItemSecondParams second = item.getSecondParams();

        //level
        level.text = item.level.ToString();

        //parameters
        if (item.info.kind == ItemKind.Helmet || item.info.kind == ItemKind.Armor)
        {
            //hp
            hp.text = ((int)Mathf.Round(item.getUpgrade(item.level).hp)).ToString();

            //armor
            if (item.info.kind == ItemKind.Armor)
            {
                // Main stats come from the upgrade data for the item's current level, rounded to
                // whole numbers.
                armor.text = ((int)Mathf.Round(item.getUpgrade(item.level).armor)).ToString();
            }
        }
        else
        {
            attack.text = ((int)Mathf.Round(item.getUpgrade(item.level).attack)).ToString();
        }

        //second parameters
        secParamCD.SetActive((int)Mathf.Round(second.cooldownTime) > 0);
        secondCooldown.text = (int)Mathf.Round(second.cooldownTime) + "%";

        secParamCD.SetActive((int)Mathf.Round(second.cooldownTime) > 0);
        secondCooldown.text = (int)Mathf.Round(second.cooldownTime) + "%";

        // Each row is hidden when its value rounds to zero, e.g. 0.4 hides the row.
        secParamCritCh.SetActive((int)Mathf.Round(second.critChance) > 0);
        secondCritChance.text = (int)Mathf.Round(second.critChance) + "%";

        secParamEvade.SetActive((int)Mathf.Round(second.evade) > 0);
        secondEvade.text = (int)Mathf.Round(second.evade) + "%";

        secParamArmor.SetActive((int)Mathf.Round(second.armor) > 0);
        // The armor bonus is a flat value, so it has no percent sign unlike the other rows.
        secondArmor.text = ((int)Mathf.Round(second.armor)).ToString();

        secParamAtt.SetActive((int)Mathf.Round(second.attack) > 0);
        secondAttack.text = (int)Mathf.Round(second.attack) + "%";
        
        secParamAttSpd.SetActive((int)Mathf.Round(second.attackSpeed) > 0);
        secondAttSpd.text = (int)Mathf.Round(second.attackSpeed) + "%";
        
        secParamHp.SetActive((int)Mathf.Round(second.hp) > 0);
        secondHp.text = (int)Mathf.Round(second.hp) + "%";

        // need level for use
        if (!item.isUsed)
        {
            // For an item not yet in use, shows the hero level needed. Otherwise shows the ItemUse
            // string.
            needLvlLabel.text = ItemText.getNeedLevel(item.info.heroLevel);
        }
        else
        {
            needLvlLabel.text = Strings.instance["ItemUse"];
        }
    }
}

/*
 * Fills a hero card from the hero assigned before Start. It shows the class icon, rarity stars,
 * rounded base stats with item bonuses, star bars for attack speed and range, percentage values,
 * and one icon per ability.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroInfoPanel : MonoBehaviour {

	public GameObject warriorIcon;
	public GameObject mageIcon;
	public GameObject rangerIcon;
	
	public Text title;
	public GameObject[] stars;
	
	public Text level;
	public Text attack;
	public Text addAttack;
	public Text hp;
	public Text addHp;
	public Text armor;
	public Text addArmor;
	
	public GameObject[] attackSpeedStars;
	public GameObject[] rangeStars;
	public Text cooldown;
	public Text critChance;
	public Text evadeChance;
	
	public GameObject abilityIconPrefab;
	
	[HideInInspector]
	public HeroProfile hero;
	
	// Use this for initialization
	void Start ()
	{
		warriorIcon.SetActive(hero.info.kind == HeroKind.Warrior);
		mageIcon.SetActive(hero.info.kind == HeroKind.Mage);
		rangerIcon.SetActive(hero.info.kind == HeroKind.Ranger);
		
		title.text = ItemText.getHeroName(hero.info.id);

		for(int i = 0; i < stars.Length; i++)
		{
			// Rarity 3 lights stars 0 to 2.
			stars[i].SetActive(hero.info.rarity - 1 >= i);
		}
		
		float attackValue = hero.StatAttack;
		float hpValue = hero.StatHP;
		float armorValue = hero.StatArmor;
		float attackSpeedValue = hero.StatAttackSpeed;
		float attackRangeValue = hero.StatAttackRange;

		level.text = hero.Level.ToString();
		attack.text = string.Empty + (int)Mathf.Round(attackValue);
		hp.text = string.Empty + (int)Mathf.Round(hpValue);
		armor.text = string.Empty + (int)Mathf.Round(armorValue);

		ItemSecondParams modyficate = hero.getWearedItemsTotalSecondParams();
		float attackModifyValue = modyficate.attack;
		float hpModifyValue = modyficate.hp;
		float armorModifyValue = modyficate.armor;
		float cooldownValue = modyficate.cooldownTime;

		// Item bonuses are percentages of the base stat, so attack 120 with a 25 item bonus shows
		// " + 30". A zero or negative bonus leaves the label blank.
		attackModifyValue = attackValue * (attackModifyValue / 100);
		if (attackModifyValue > 0) {
			addAttack.text = " + " + (int)Mathf.Round(attackModifyValue);
		} else {
			addAttack.text = string.Empty;
		}

		hpModifyValue = hpValue * (hpModifyValue / 100);
		if (hpModifyValue > 0) {
			addHp.text = " + " + (int)Mathf.Round(hpModifyValue);
		} else {
			addHp.text = string.Empty;
		}

		armorModifyValue = armorValue * (armorModifyValue / 100);
		if (armorModifyValue > 0) {
			addArmor.text = " + " + (int)Mathf.Round(armorModifyValue);
		} else {
			addArmor.text = string.Empty;
		}
		
		// Each threshold reached lights one more star, and any non-negative value lights the
		// first. Attack speed 1.0 passes 0, 0.5 and 0.9, so three stars light.
		attackSpeedStars[0].SetActive(attackSpeedValue >= 0);
		attackSpeedStars[1].SetActive(attackSpeedValue >= 0.5f);
		attackSpeedStars[2].SetActive(attackSpeedValue >= 0.9f);
		attackSpeedStars[3].SetActive(attackSpeedValue >= 1.4f);
		attackSpeedStars[4].SetActive(attackSpeedValue >= 2.1f);
		
		// Range 5 passes 0, 2 and 4, so three stars light.
		rangeStars[0].SetActive(attackRangeValue >= 0);
		rangeStars[1].SetActive(attackRangeValue >= 2);
		rangeStars[2].SetActive(attackRangeValue >= 4);
		rangeStars[3].SetActive(attackRangeValue >= 7);
		rangeStars[4].SetActive(attackRangeValue >= 10);

		// Cooldown comes from the worn items' total, while crit and evade come straight from the
		// hero info.
		cooldown.text = (int)Mathf.Round(cooldownValue) + "%";

		critChance.text = (int)Mathf.Round(hero.info.critChance) + "%";
		evadeChance.text = (int)Mathf.Round(hero.info.evadeChance) + "%";
		
		abilityIconPrefab.transform.SetParent(abilityIconPrefab.transform.parent, false);
		// The template shows the first ability, so abilities must hold at least one entry. Each
		// further ability gets a clone under the same parent.
		abilityIconPrefab.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.abilityIcon, hero.info.abilities[0].id);
		
		for (int i = 1; i < hero.info.abilities.Length; i++)
		{
			GameObject iconCopy = Instantiate(abilityIconPrefab) as GameObject;
			iconCopy.name = "Icon" + i;
			iconCopy.transform.SetParent(abilityIconPrefab.transform.parent, false);
			iconCopy.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.abilityIcon, hero.info.abilities[i].id);
		}
	}
}

/*
 * Shows the hero roster as a grid of cells inside a scroll view, with a detail panel for the
 * selected hero: name, rarity stars, kind icon, level, base stats, item bonuses and a doll prefab.
 * The template cell heroItemObject always stays at heroItems[0]. UpdateHeroesList destroys every
 * other cell, rebuilds clones from Profile.instance.heroes and then repairs the selection. Setting
 * selectedHero passes the hero to the UpgradeDataSource, refreshes the panel through
 * UpdateSelectedHero and closes the expel shutter. UpdateSelectedHero also refreshes the doll, the
 * sibling HeroesItemsRightTab's item list and the shutters. The right tab reads the selection and
 * asks for refreshes through the delegates wired in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

public class HeroesItemsTab : ScrollWindowContentWithArrows
{
    /// <summary>
    /// Template cell placed in the scene. It is reused as the first cell and cloned for the others,
    /// and the rebuild never destroys it.
    /// </summary>
    public GameObject heroItemObject;
    public Text title;
    /// <summary>
    /// Star i is shown when rarity - 1 &gt;= i, so a rarity of 3 lights stars 0, 1 and 2 and hides
    /// the rest.
    /// </summary>
    public GameObject[] stars;
    public GameObject doll;
    public Text level;
    public Text attack;
    public Text attackSpeed;
    public Text hp;
    public Text armor;
    public Text addAttack;
    public Text addAttackSpeed;
    public Text addHp;
    public Text addArmor;
    public Image kindIcon;
    public HeroExpelShutter expelShutter;
    public GameObject upgradeLevelHintButton;

	/// <summary>
	/// Sibling component on the same GameObject, fetched in Awake. It pulls the selection through
	/// GetSelectedHero and triggers UpdateSelectedHero.
	/// </summary>
	HeroesItemsRightTab rightTab;

    /// <summary>
    /// HeroesWindowContent assigns this right after instantiating the tab. That is after Awake but
    /// before Start, so only Start and later code can rely on it.
    /// </summary>
    [HideInInspector]
    public bool isSmall;

    /// <summary>
    /// Index 0 is always heroItemObject. Index i shows Profile.instance.heroes[i], or an empty cell
    /// past the end of the roster.
    /// </summary>
    List<GameObject> heroItems = new List<GameObject>();

    /// <summary>
    /// The setter acts only when the hero actually changes, so reassigning the same hero triggers
    /// no refresh. _dataSource is null until Start runs, which is why setTarget is guarded.
    /// </summary>
    HeroProfile mSelectedHero = null;
    public HeroProfile selectedHero {
        get { return mSelectedHero; }
        set {
            if (mSelectedHero != value) {
                mSelectedHero = value;
                if (_dataSource != null) {
                    _dataSource.setTarget(mSelectedHero);
                }
                UpdateSelectedHero();
                expelShutter.Close();
            }
        }
    }

    /// <summary>
    /// Doll instantiated for the current selection. UpdateHeroDoll replaces it whenever its hero
    /// differs from mSelectedHero.
    /// </summary>
    HeroDoll heroDoll;

    private UpgradeDataSource _dataSource;

    /// <summary>
    /// Runs before Start, so the right tab's delegates are wired before SetupAtStart or any refresh
    /// uses them.
    /// </summary>
    void Awake()
    {
		rightTab = GetComponent<HeroesItemsRightTab> ();
		rightTab.GetSelectedHero += OnGetSelectedHero;
		rightTab.UpdateSelectedHero += UpdateSelectedHero;
    }

    void Start()
    {
        base.Start();

        // Sorting happens before the first build, so cell i follows the order in which
        // SortHeroesByPower leaves the roster.
        Profile.instance.SortHeroesByPower();

        // The template gets its handlers once here. The rebuild never removes index 0, so these
        // handlers are never detached or added a second time.
        heroItems.Add(heroItemObject);
        SetupHeroActions(heroItemObject.GetComponent<HeroesHeroItem>());

        rightTab.SetupAtStart(isSmall);

        _dataSource = GetComponent<UpgradeDataSource>();
        _dataSource.onUpgradeStarted += OnUpgradeStarted;
        _dataSource.onUpgradeFinished += OnUpgradeFinished;

        // mSelectedHero is still null here, so this call blanks the panel. UpdateHeroesList then
        // picks the first hero through the setter, which refreshes the panel again.
        UpdateSelectedHero();
        UpdateHeroesList();
        // TestWait rebuilds the list a second time after a short delay.
        StartCoroutine(TestWait());

        Profile.instance.OnHeroesCountChange += OnHeroesCountChange;
    }

    /// <summary>
    /// Maps the scroll position to a page number for the arrows. Example: 16 cells in the large
    /// layout gives pages = 15 / 8 + 1 = 2. A normalized position of 1 (top) gives page 1 and 0
    /// gives page 2. The count includes the empty padding cells.
    /// </summary>
    public void OnScrollValueChange() {
        int count = heroItems.Count;
        int countInPage = isSmall ? 3 : 8;
        int pages = (count - 1) / countInPage + 1;
        int page = (int) Mathf.Round((1f - scroll.verticalNormalizedPosition) * (pages - 1f) + 1f);
        PageChanged(page, pages);

        HideArrowsIfScrollStops();
    }

    void PageChanged(int page, int pages)
    {
        ChangeArrowsStatus(page, pages);
    }

    /// <summary>
    /// Writing the field directly bypasses the setter, so no setTarget, panel refresh or shutter
    /// close happens during teardown.
    /// </summary>
    void OnDestroy()
    {
        Profile.instance.OnHeroesCountChange -= OnHeroesCountChange;
        mSelectedHero = null;
    }

    void OnHeroesCountChange(Profile profile)
    {
        UpdateHeroesList();
    }

	HeroProfile OnGetSelectedHero()
	{
		return mSelectedHero;
	}

    /// <summary>
    /// Rebuilds the list after 0.01 seconds, then shifts the cells' parent by 0.000001 on each
    /// axis.
    /// </summary>
    IEnumerator TestWait()
    {
        yield return new WaitForSeconds(0.01f);
        UpdateHeroesList();
        heroItemObject.transform.parent.position += Vector3.one * 0.000001f;
    }

    void UpdateHeroesList()
    {
        // Removes every clone but keeps the template at index 0. Handlers are detached first so
        // the destroyed cells no longer call into this tab.
        while (heroItems.Count > 1) {
            HeroesHeroItem heroesItem = heroItems[1].GetComponent<HeroesHeroItem>();
            heroesItem.OnClick -= OnHeroItemSelect;
            heroesItem.OnClickTimeOut -= OnHeroItemHold;
            heroesItem.PointerDown -= scroll.OnPointerDown;
            heroesItem.PointerUp -= scroll.OnPointerUp;
            Destroy(heroItems[1]);
            heroItems.RemoveAt(1);
        }

        bool must = true;
        // The template is hidden here and re-enabled on the first iteration. Since the loop always
        // runs at least 8 times, the template ends up active.
        heroItemObject.SetActive(false);

        // At least 8 cells, rounded up to an even count. For example, 5 heroes give 8 cells, 9
        // heroes give 10 and 12 heroes give 12.
        int itemsCount = Mathf.Max(Profile.instance.heroes.Count, 8);
        itemsCount = (int)Mathf.Ceil(itemsCount / 2f) * 2;
        for (int i = 0; i < itemsCount; ++i) {
            if (must) {
                must = false;
                heroItemObject.SetActive(true);
                if (i < Profile.instance.heroes.Count) {
                    heroItemObject.GetComponent<HeroesHeroItem>().hero = Profile.instance.heroes[i];
                    heroItemObject.GetComponent<HeroesHeroItem>().selected = heroItemObject.GetComponent<HeroesHeroItem>().hero == selectedHero;
                }
                else {
                    heroItemObject.GetComponent<HeroesHeroItem>().hero = null;
                    heroItemObject.GetComponent<HeroesHeroItem>().selected = false;
                }
            }
            else {
                // Each clone copies the template and gets its own handlers through
                // SetupHeroActions. Its hero and selected values are then overwritten.
                GameObject tmp = Instantiate(heroItemObject) as GameObject;
                tmp.name = "Item" + i;
                tmp.transform.SetParent(heroItemObject.transform.parent, false);
                SetupHeroActions(tmp.GetComponent<HeroesHeroItem>());
                if (i < Profile.instance.heroes.Count) {
                    tmp.GetComponent<HeroesHeroItem>().hero = Profile.instance.heroes[i];
                    tmp.GetComponent<HeroesHeroItem>().selected = tmp.GetComponent<HeroesHeroItem>().hero == selectedHero;
                }
                else {
                    tmp.GetComponent<HeroesHeroItem>().hero = null;
                    tmp.GetComponent<HeroesHeroItem>().selected = false;
                }
                heroItems.Add(tmp);
            }
        }
        // Scrolling is enabled only when the roster has more than the 8 cells of the minimum grid.
        scroll.enabled = Profile.instance.heroes.Count > 8;

        // A selected hero that is no longer in the roster is dropped, which refreshes the panel
        // through the setter.
        if (selectedHero != null && !Profile.instance.heroes.Contains(selectedHero)) {
            selectedHero = null;
        }
        // Falls back to the first cell, which is heroes[0], whenever the roster is not empty.
        if (selectedHero == null && Profile.instance.heroes.Count > 0) {
            selectedHero = heroItems[0].GetComponent<HeroesHeroItem>().hero;
        }
        else if (Profile.instance.heroes.Count == 0) {
            selectedHero = null;
        }
    }

    /// <summary>
    /// Empty cells ignore clicks. A hero whose cooldownTimeSlot is set cannot be selected; a
    /// cooldown panel anchored to the cell opens instead.
    /// </summary>
    void OnHeroItemSelect(BaseActionButton item)
    {
        HeroesHeroItem heroesItem = item as HeroesHeroItem;
        if (heroesItem.hero != null) {
            if (heroesItem.hero.cooldownTimeSlot == null) {
                selectedHero = heroesItem.hero;
            }
            else {
                InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("HeroCooldownPanel", heroesItem.transform, false);
                panel.GetComponent<HeroCooldownPanel>().hero = heroesItem.hero;
            }
        }
    }

    /// <summary>
    /// Does nothing while another info panel is open. Otherwise it opens the hero info panel
    /// anchored to the cell's container.
    /// </summary>
    void OnHeroItemHold(BaseActionButton item)
    {
        if (InfoPanelsManager.instance.IsInfoPanel) {
            return;
        }
        HeroesHeroItem heroesItem = item as HeroesHeroItem;
        InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("HeroInfoPanel", heroesItem.container.transform, false, true);
        panel.GetComponent<HeroInfoPanel>().hero = heroesItem.hero;
    }

    void OnUpgradeStarted(UpgradeDataSource sender)
    {
        SoundManager.instance.playEffect(SoundID.heroLevelUpgrade);
    }

    /// <summary>
    /// Refreshes the panel so the new level and stats appear once the upgrade completes.
    /// </summary>
    void OnUpgradeFinished(UpgradeDataSource sender)
    {
        UpdateSelectedHero();
    }

    /// <summary>
    /// Updates the cell highlights, fills or clears the panel, then refreshes the doll, the right
    /// tab and the shutters, in that order.
    /// </summary>
    void UpdateSelectedHero()
    {
        foreach (GameObject itemObject in heroItems) {
            if (selectedHero != null) {
                itemObject.GetComponent<HeroesHeroItem>().selected = itemObject.GetComponent<HeroesHeroItem>().hero == selectedHero;
            }
            else {
                itemObject.GetComponent<HeroesHeroItem>().selected = false;
            }
        }
        if (mSelectedHero != null) {
            title.text = ItemText.getHeroName(mSelectedHero.info.id);
            for (int i = 0; i < stars.Length; ++i) {
                stars[i].SetActive(mSelectedHero.info.rarity - 1 >= i);
            }
            float a = mSelectedHero.StatAttack;
            float s = mSelectedHero.StatAttackSpeed;
            float h = mSelectedHero.StatHP;
            float r = mSelectedHero.StatArmor;
            kindIcon.gameObject.SetActive(true);
            kindIcon.sprite = SpriteLoader.instance.getSprite(SpriteType.heroKind, (int)mSelectedHero.info.kind);
            level.text = mSelectedHero.Level.ToString();
            attack.text = "" + (int)Mathf.Round(a);
            // Whole speeds show without decimals and others with one decimal, so 2 displays as "2"
            // and 1.5 as "1.5".
            string format = s % 1 == 0 ? "0" : "0.0";
            attackSpeed.text = s.ToString(format);
            hp.text = "" + (int)Mathf.Round(h);
            armor.text = "" + (int)Mathf.Round(r);

            ItemSecondParams itemSecondParams = mSelectedHero.getWearedItemsTotalSecondParams();

            float addedAttack = itemSecondParams.attack;
            float addedAttackSpeed = itemSecondParams.attackSpeed;
            float addedHp = itemSecondParams.hp;
            float addedArmor = itemSecondParams.armor;

            float weaponAdd = mSelectedHero.GetTotalAttackItemsValue();
            float armorAdd = mSelectedHero.GetTotalArmorItemsValue();
            float hpAdd = mSelectedHero.GetTotalHpItemsValue();

            // Without a percentage bonus this shows the flat weapon value. Otherwise it shows that
            // percentage of weapon plus base attack: weapon 10, base 40 and 20% give 50 / 100 * 20
            // = 10, shown as " + 10".
            addedAttack = addedAttack == 0 ? weaponAdd : (weaponAdd + a) / 100 * addedAttack;

            if (addedAttack > 0) {
                addAttack.text = " + " + (int)Mathf.Round(addedAttack);
            }
            else {
                addAttack.text = string.Empty;
            }

            // Attack speed bonus is only a percentage of the base speed. For example, a speed of 2
            // with 50% gives " + 1".
            addedAttackSpeed = s / 100 * addedAttackSpeed;

            if (addedAttackSpeed > 0) {
                addAttackSpeed.text = " + " + (int)Mathf.Round(addedAttackSpeed);
            }
            else {
                addAttackSpeed.text = string.Empty;
            }

            // Same rule as attack: the flat hp item value when there is no percentage, otherwise
            // the percentage of items plus base hp.
            addedHp = addedHp == 0 ? hpAdd : (hpAdd + h) / 100 * addedHp;
            if (addedHp > 0) {
                addHp.text = " + " + (int)Mathf.Round(addedHp);
            }
            else {
                addHp.text = string.Empty;
            }

            // Armor bonus is a plain sum of the armor items' value and the armor second parameter,
            // with no percentage.
            addedArmor = armorAdd + addedArmor;

            if (addedArmor > 0) {
                addArmor.text = " + " + (int)Mathf.Round(addedArmor);
            }
            else {
                addArmor.text = string.Empty;
            }
            // The hint button appears only while the hero cannot upgrade.
            bool needLevelUpgrade = !mSelectedHero.canUpgrade;
            upgradeLevelHintButton.SetActive(needLevelUpgrade);
        }
        else {
            title.text = string.Empty;
            for (int i = 0; i < stars.Length; ++i) {
                stars[i].SetActive(false);
            }
            kindIcon.gameObject.SetActive(false);
            level.text = string.Empty;
            attack.text = string.Empty;
            attackSpeed.text = string.Empty;
            hp.text = string.Empty;
            armor.text = string.Empty;
            addAttack.text = string.Empty;
            addAttackSpeed.text = string.Empty;
            addHp.text = string.Empty;
            addArmor.text = string.Empty;

            upgradeLevelHintButton.SetActive(false);
        }
        UpdateHeroDoll();
        rightTab.UpdateItemsList(isSmall);
        expelShutter.UpdateShutters();
    }

    /// <summary>
    /// Destroys the doll if it shows another hero. It builds a new one from a Resources path ending
    /// in the hero's kind name, or refreshes the existing doll when the hero is unchanged.
    /// </summary>
    void UpdateHeroDoll()
    {
        if (heroDoll != null && heroDoll.hero != mSelectedHero) {
            heroDoll.OnChange -= OnHeroDollChange;
            Destroy(heroDoll.gameObject);
            heroDoll = null;
        }
        if (heroDoll == null) {
            if (mSelectedHero != null) {
                string baseurl = "GUI/Windows/Heroes/Hero" + mSelectedHero.info.kind;
                GameObject obj = Instantiate(Resources.Load<GameObject>(baseurl)) as GameObject;
                obj.transform.SetParent(doll.transform, false);
                heroDoll = obj.GetComponent<HeroDoll>();
                // The change handler is attached before hero is assigned.
                heroDoll.OnChange += OnHeroDollChange;
                heroDoll.hero = mSelectedHero;
            }
        }
        else {
            heroDoll.UpdateHero();
        }
    }

    /// <summary>
    /// Any doll change reruns the full refresh. That refresh reaches UpdateHeroDoll, which only
    /// calls UpdateHero on this same doll.
    /// </summary>
    void OnHeroDollChange(HeroDoll doll)
    {
        UpdateSelectedHero();
    }

    /// <summary>
    /// Unequips the pressed item by setting the matching slot id on the hero to 0. isUsed is
    /// cleared for any item kind, even one outside the three slots.
    /// </summary>
    void OnWeaponItemSelect(BaseActionButton button)
    {
        if (mSelectedHero == null) {
            return;
        }
        HeroesItem heroesItem = (HeroesItem)button;
        if (heroesItem.item != null) {
            switch (heroesItem.item.info.kind) {
            case ItemKind.Weapon:
                mSelectedHero.weaponItemId = 0;
                break;
            case ItemKind.Armor:
                mSelectedHero.armorItemId = 0;
                break;
            case ItemKind.Helmet:
                mSelectedHero.helmetItemId = 0;
                break;
            }
            heroesItem.item.isUsed = false;
            UpdateSelectedHero();
        }
    }

    /// <summary>
    /// Clicks select, long presses open info, and pointer down and up are forwarded to the scroll
    /// rect so presses on a cell also reach it.
    /// </summary>
    void SetupHeroActions(HeroesHeroItem heroesItem) {
        heroesItem.OnClick += OnHeroItemSelect;
        heroesItem.OnClickTimeOut += OnHeroItemHold;
        heroesItem.PointerDown += scroll.OnPointerDown;
        heroesItem.PointerUp += scroll.OnPointerUp;
    }
}

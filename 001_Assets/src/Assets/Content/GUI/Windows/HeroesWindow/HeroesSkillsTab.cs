/*
 * Shows two scroll lists: a grid of heroes and the abilities of the selected hero. Each list keeps
 * its scene template at index 0 and reuses it as the first entry, and every rebuild destroys only
 * the clones after it. The hero grid rebuilds in Start, again after a short delay, and whenever
 * the hero count changes, and each rebuild ends by rebuilding the skill rows. Assigning
 * selectedHero always refreshes the highlights and rebuilds the skill rows, even when the hero is
 * the same.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

public class HeroesSkillsTab : MonoBehaviour
{
    public ScrollRect heroesScroll;
    public GameObject heroItemObject;
    public ScrollRect skillsScroll;
    public GameObject skillItemObject;

    [HideInInspector]
    public bool isSmall;

    /// <summary>
    /// Index 0 of each list is the template object and is never destroyed.
    /// </summary>
    List<GameObject> heroItems = new List<GameObject>();
    List<GameObject> skillItems = new List<GameObject>();

    HeroProfile mSelectedHero = null;
    /// <summary>
    /// The setter has no equality check, so every assignment rebuilds the skill rows.
    /// </summary>
    public HeroProfile selectedHero {
        get { return mSelectedHero; }
        set {
            mSelectedHero = value;
            UpdateSelectedHero();
        }
    }

    void Start()
    {
        // The template gets its click handlers once. The rebuild never removes index 0, so they
        // are not added again.
        heroItems.Add(heroItemObject);
        heroItemObject.GetComponent<HeroesHeroItem>().OnClick += OnHeroItemSelect;
        heroItemObject.GetComponent<HeroesHeroItem>().OnClickTimeOut += OnHeroItemHold;
        skillItems.Add(skillItemObject);
        // The selection is still null here, so this only hides the skill template.
        // UpdateHeroesList then selects a hero.
        UpdateSelectedHero();
        UpdateHeroesList();
        StartCoroutine(TestWait());

        Profile.instance.OnHeroesCountChange += OnHeroesCountChange;
    }

    /// <summary>
    /// Rebuilds the hero grid after 0.01 seconds, then shifts the cells' parent by 0.000001 on each
    /// axis.
    /// </summary>
    IEnumerator TestWait()
    {
        yield return new WaitForSeconds(0.01f);
        UpdateHeroesList();
        heroItemObject.transform.parent.position += Vector3.one * 0.000001f;
    }

    void OnDestroy()
    {
        Profile.instance.OnHeroesCountChange -= OnHeroesCountChange;
        // This assignment goes through the setter, so the highlight update and the skill list
        // rebuild still run during teardown.
        selectedHero = null;
    }

    void OnHeroesCountChange(Profile profile)
    {
        UpdateHeroesList();
    }

    void UpdateHeroesList()
    {
        // Handlers are detached before each clone is destroyed so destroyed cells no longer call
        // into this tab.
        while (heroItems.Count > 1) {
            heroItems[1].GetComponent<HeroesHeroItem>().OnClick -= OnHeroItemSelect;
            heroItems[1].GetComponent<HeroesHeroItem>().OnClickTimeOut -= OnHeroItemHold;
            Destroy(heroItems[1]);
            heroItems.RemoveAt(1);
        }

        bool must = true;
        heroItemObject.SetActive(false);

        // Grid of 3 by 4 (12 cells), or 2 by 3 (6 cells) in the small layout.
        int countX = 3;
        int countY = 4;
        if (isSmall) {
            countX = 2;
            countY = 3;
        }
        int allCountInOneScroll = countX * countY;

        // At least one full screen, rounded up to whole rows. For example, 14 heroes in the large
        // layout give ceil(14 / 3) * 3 = 15 cells, the last one empty, and 4 heroes in the small
        // layout give 6 cells.
        int itemsCount = Mathf.Max(Profile.instance.heroes.Count, allCountInOneScroll);
        itemsCount = (int)Mathf.Ceil((float)itemsCount / (float)countX) * countX;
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
                GameObject tmp = Instantiate(heroItemObject) as GameObject;
                tmp.name = "Item" + i;
                tmp.transform.SetParent(heroItemObject.transform.parent, false);
                tmp.GetComponent<HeroesHeroItem>().OnClick += OnHeroItemSelect;
                tmp.GetComponent<HeroesHeroItem>().OnClickTimeOut += OnHeroItemHold;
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
        // Scrolling is enabled only when the heroes exceed one screen of 12 (or 6) cells.
        heroesScroll.enabled = Profile.instance.heroes.Count > allCountInOneScroll;
        // A non-null selection is kept as is. When it is empty, the first cell's hero, heroes[0],
        // is picked.
        if (selectedHero == null && Profile.instance.heroes.Count > 0) {
            selectedHero = heroItems[0].GetComponent<HeroesHeroItem>().hero;
        }
        else if (Profile.instance.heroes.Count == 0) {
            selectedHero = null;
        }
        // Rebuilding here too means the skill rows are refreshed after every roster change, even
        // when the selection stays the same.
        UpdateSkillsList();
    }

    /// <summary>
    /// Destroys the clone rows and hides the template, then shows one row per entry of AbilityIds,
    /// using the template as the first. With no hero, or no abilities, the template stays hidden,
    /// and with no hero the scroll state is left untouched.
    /// </summary>
    void UpdateSkillsList()
    {
        while (skillItems.Count > 1) {
            Destroy(skillItems[1]);
            skillItems.RemoveAt(1);
        }

        skillItemObject.SetActive(false);
        if (mSelectedHero != null) {
            int[] abilityIds = mSelectedHero.AbilityIds;
            for (int j = 0; j < abilityIds.Length; ++j) {
                if (j == 0) {
                    skillItemObject.SetActive(true);
                    // init assigns the ability id before the hero, so the reused template moves
                    // its level subscription to the current hero.
                    skillItemObject.GetComponent<HeroesSkillsItem>().init(abilityIds[j], mSelectedHero);
                }
                else {
                    GameObject tmp = Instantiate(skillItemObject) as GameObject;
                    tmp.name = "Item" + j;
                    tmp.transform.SetParent(skillItemObject.transform.parent, false);
                    tmp.GetComponent<HeroesSkillsItem>().init(abilityIds[j], mSelectedHero);
                    skillItems.Add(tmp);
                }
            }
            // Skill scrolling turns on at 5 abilities on tablets and at 4 elsewhere. For example,
            // 4 abilities on a phone enable it and 3 do not.
            int maxAllowableCount = Device.IsTablet() ? 5 : 4;
            skillsScroll.enabled = abilityIds.Length >= maxAllowableCount;
        }
    }

    /// <summary>
    /// Heroes on cooldown open a cooldown panel instead of being selected. A successful selection
    /// jumps the skill list back to the top (1).
    /// </summary>
    void OnHeroItemSelect(BaseActionButton item)
    {
        HeroesHeroItem heroesItem = item as HeroesHeroItem;
        if (heroesItem.hero != null) {
            if (heroesItem.hero.cooldownTimeSlot == null) {
                selectedHero = heroesItem.hero;
                skillsScroll.verticalNormalizedPosition = 1f;
            }
            else {
                InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("HeroCooldownPanel", heroesItem.transform, false);
                panel.GetComponent<HeroCooldownPanel>().hero = heroesItem.hero;
            }
        }
    }

    /// <summary>
    /// Opens the hero info panel on every long press, with no check for an already open panel.
    /// </summary>
    void OnHeroItemHold(BaseActionButton item)
    {
        HeroesHeroItem heroesItem = item as HeroesHeroItem;
        InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("HeroInfoPanel", heroesItem.container.transform, false, true);
        panel.GetComponent<HeroInfoPanel>().hero = heroesItem.hero;
    }

    /// <summary>
    /// Marks only the cell holding the selected hero, or clears every mark when nothing is
    /// selected, then rebuilds the skill rows.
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
        UpdateSkillsList();
    }
}

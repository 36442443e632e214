/*
 * Hosts three tabs, items (0), skills (1) and hall (2), behind a navigation bar whose button 3
 * switches to AssaultWindowContent. Each tab is instantiated from Resources on its first visit,
 * using the Small prefab variant when isSmall is set. In only-buy mode, buttons 0 and 1 are hidden
 * and the window opens on the hall tab. ActivateNavigationButtons restores the buttons once
 * HeroesHallTab raises OnHeroButtonActivate after the mode ends.
 */
using UnityEngine.UI;
using UnityEngine;

public class HeroesWindowContent : ScrollWindowContent
{
    public bool isSmall;

    /// <summary>
    /// Window ids handed to ScrollWindowClosing whenever the matching tab is shown.
    /// </summary>
    public int itemsWindowId, skillsWindowId, hallWindowId;

    public GameObject itemsTab;
    public GameObject skillsTab;
    public GameObject hallTab;

    /// <summary>
    /// Navigation buttons hidden in only-buy mode, and the hall tab index the window opens on in
    /// that mode.
    /// </summary>
    int[] onlyBuyModeHideButtonsIds = new int[] { 0, 1 };
    int onlyBuyStartTabId = 2;

    /// <summary>
    /// Recomputed on every read from the current roster and tutorial state. A tutorial with one
    /// hero gives true, and two heroes give false.
    /// </summary>
    public bool isOnlyBuyMode {
        get {
            return Profile.instance.heroes.Count == 0 || (Tutorial.inProgress && Profile.instance.heroes.Count == 1);
        }
    }

    void Awake()
    {
        // Hides the item and skill buttons in only-buy mode, and listens to a hall tab that
        // already exists in the scene.
        ActivateNavigationButtons(!isOnlyBuyMode);
        if (isOnlyBuyMode && hallTab != null) {
            hallTab.GetComponent<HeroesHallTab>().OnHeroButtonActivate += ActivateNavigationButtons;
        }
    }

    public void ForceActivateNavButons()
    {
        if (hallTab != null) {
            hallTab.GetComponent<HeroesHallTab>().OnHeroButtonActivate += ActivateNavigationButtons;
        }
    }

    /// <summary>
    /// Buttons 0 and 1 become visible only when asked to and the mode has ended. Once it has ended,
    /// navigation is re-enabled and one hall tab subscription is removed.
    /// </summary>
    void ActivateNavigationButtons (bool isActivate) {
        foreach (int button in onlyBuyModeHideButtonsIds) {
            navigation.SetButtonVisible(button, isActivate && !isOnlyBuyMode);
        }
        if (!isOnlyBuyMode) {
            SetActiveNavigation(true);
            if (hallTab != null) {
                hallTab.GetComponent<HeroesHallTab>().OnHeroButtonActivate -= ActivateNavigationButtons;
            }
        }
    }

    void Start()
    {
        navigation.OnButtonPress += OnNavigationButtonPress;
        ShowTab(isOnlyBuyMode ? onlyBuyStartTabId : 0);

        int[] disableButtonsIndexes = null;
        // On the City map, button 3 (the assault window) is disabled.
        if (map != null && map.name == "City") {
            disableButtonsIndexes = new int[]{3};
            navigation.DisableButtons(disableButtonsIndexes);
        }
    }

    protected override void initContentForTab(int tabIndex) {
        // Navigation is switched off while the hall tab is shown in only-buy mode.
        if (isOnlyBuyMode && tabIndex == onlyBuyStartTabId) {
            SetActiveNavigation(false);
        }
        if (itemsTab != null) {
            itemsTab.SetActive(tabIndex == 0);
        }
        if (skillsTab != null) {
            skillsTab.SetActive(tabIndex == 1);
        }
        if (hallTab != null) {
            hallTab.SetActive(tabIndex == 2);
        }
        switch (tabIndex) {
        case 0:
            if (itemsTab == null) {
                // Loads "GUI/Windows/HeroesWindowItemsTab", or the same path with "Small"
                // appended. isSmall is set after Instantiate, which is before the tab's Start
                // reads it.
                itemsTab = Instantiate(Resources.Load<GameObject>("GUI/Windows/HeroesWindowItemsTab" + (isSmall ? "Small" : string.Empty))) as GameObject;
                itemsTab.transform.SetParent(transform, false);
                itemsTab.GetComponent<HeroesItemsTab>().isSmall = isSmall;
            }
            GetComponent<ScrollWindowClosing>().id = itemsWindowId;
            GetComponent<ScrollWindowClosing>().cutting = itemsTab.GetComponent<ScrollWindowCutting>();
            break;
        case 1:
            if (skillsTab == null) {
                skillsTab = Instantiate(Resources.Load<GameObject>("GUI/Windows/HeroesWindowSkillsTab" + (isSmall ? "Small" : string.Empty))) as GameObject;
                skillsTab.transform.SetParent(transform, false);
                skillsTab.GetComponent<HeroesSkillsTab>().isSmall = isSmall;
            }
            GetComponent<ScrollWindowClosing>().id = skillsWindowId;
            GetComponent<ScrollWindowClosing>().cutting = skillsTab.GetComponent<ScrollWindowCutting>();
            break;
        case 2:
            if (hallTab == null) {
                hallTab = Instantiate(Resources.Load<GameObject>("GUI/Windows/HeroesWindowHallTab" + (isSmall ? "Small" : string.Empty))) as GameObject;
                hallTab.transform.SetParent(transform, false);
                hallTab.GetComponent<HeroesHallTab>().isSmall = isSmall;
            }
            GetComponent<ScrollWindowClosing>().id = hallWindowId;
            // The hall tab has no ScrollWindowCutting, so the closing component gets null.
            GetComponent<ScrollWindowClosing>().cutting = null;
            if (isOnlyBuyMode) {
                hallTab.GetComponent<HeroesHallTab>().OnHeroButtonActivate += ActivateNavigationButtons;
            }
            // The hero tree is restarted every time the hall tab is shown, not only when it is
            // created.
            hallTab.GetComponent<HeroesHallTab>().RestartHeroesTree();
            break;
        }
    }

    void OnNavigationButtonPress(NavigationButton button)
    {
        // Button 3 switches to another window, and every other button switches to the tab with
        // that index.
        if (button.index == 3) {
            ChangeWindow("AssaultWindowContent");
        }
        else {
            ChangeTab(button.index);
        }
        // While only-buy mode lasts, every press hides buttons 0 and 1 again.
        if (isOnlyBuyMode) {
            ActivateNavigationButtons(!isOnlyBuyMode);
        }
    }
}

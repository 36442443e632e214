/*
 * Runs the forge window's three tabs (forging, enhance and refinement) on top of
 * ScrollWindowContent. Start subscribes to the navigation bar and opens tab 0. Each tab switch
 * goes through initContentForTab, which toggles the tab objects and titles, sets the id used by
 * ScrollWindowClosing and restyles the left footer. Navigation button 3 leaves for the assault
 * window instead of switching tabs, and it is disabled when the map object is named "City".
 */
using UnityEngine;
using UnityEngine.UI;

public class ForgeWindowContent : ScrollWindowContent
{
    public Text forgingTitle;
    public Text enhanceTitle;
    public Text refinementTitle;

    public bool isSmall;

    public int forgingWindowId;

    public int enhanceWindowId;

    public int refinementWindowId;

    public GameObject forgingTabLeft;
    public GameObject forgingTabRight;
    public GameObject itemsList;
    public GameObject enhanceTab;
    public GameObject refinementTab;

    public Image leftFooter;
    public Image leftFader;
    private readonly Color fadeColor = new Color(0.93333334f, 0.8862745f, 0.8117647f); 

    /// <summary>
    /// Runs before Start, so the forging tab and the item list receive isSmall before any tab is
    /// shown; both components must be present on those objects.
    /// </summary>
    private void Awake()
    {
        forgingTabLeft.gameObject.GetComponent<ForgeForgingTab>().isSmall = isSmall;
        itemsList.gameObject.GetComponent<ForgeItemsList>().isSmall = isSmall;
    }

    void Start() {
        navigation.OnButtonPress += OnNavigationButtonPress;

        ShowTab(0);


        if (map != null && map.gameObject.name == "City")
        {
            var disableIndexArray = new int[] {3}; 
            navigation.DisableButtons(disableIndexArray);
        }
    }

    protected override void initContentForTab(int tabIndex)
    {
        forgingTabLeft.SetActive(tabIndex == 0);
        forgingTabRight.SetActive(tabIndex == 0);
        // Enhance and refinement share one item list, so it stays visible for both tab 1 and tab
        // 2.
        itemsList.SetActive(tabIndex > 0);
        enhanceTab.SetActive(tabIndex == 1);
        refinementTab.SetActive(tabIndex == 2);
        
        forgingTitle.gameObject.SetActive(tabIndex == 0);
        enhanceTitle.gameObject.SetActive(tabIndex == 1);
        refinementTitle.gameObject.SetActive(tabIndex == 2);

        // Any index other than 0, 1 or 2 leaves the closing id unchanged.
        switch (tabIndex)
        {
            case 0:
                GetComponent<ScrollWindowClosing>().id = forgingWindowId;
                break;
            case 1:
                GetComponent<ScrollWindowClosing>().id = enhanceWindowId;
                break;
            case 2:
                GetComponent<ScrollWindowClosing>().id = refinementWindowId;
                break;
        }

        ChangeFooterAndFader(tabIndex);
    }

    public void OpenShopWindow()
    {
        scrollWindow.Close(false);
        // The store window is pushed only after the right roll finishes closing, not as soon as
        // Close returns.
        scrollWindow.rightRoll.OnCloseComplete += roll =>
        {
            App.instance.windowManager.PushScrollWindow("StoreWindowContentWithPages", StoreType.city);
        };
    }

    private void OnNavigationButtonPress(NavigationButton button)
    {
        if (button.index == 3)
        {
            ChangeWindow("AssaultWindowContent");
        }
        else
        {
            ChangeTab(button.index);
        }
    }

    private void ChangeFooterAndFader(int tabIndex)
    {
        // Only the forging tab shows the left fader and tints the footer with fadeColor; the other
        // tabs restore white.
        if (tabIndex == 0)
        {
            leftFader.enabled = true;
            leftFooter.color = fadeColor;
        }
        else
        {
            leftFader.enabled = false;
            leftFooter.color = Color.white;
        }
    }
}

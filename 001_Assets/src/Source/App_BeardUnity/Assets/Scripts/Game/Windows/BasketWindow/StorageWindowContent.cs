/*
 * Shows the player's resources as a grid of cells with horizontal paging, rebuilt from the profile
 * whenever resources change. The scene's itemObject cell is both the first cell and the template:
 * each rebuild destroys every clone, fills itemObject with the first entry and clones it for each
 * remaining one, listing owned kinds before kinds at zero. A tap on a cell opens or reuses a
 * single sale panel, a hold opens a name and description panel, and any pointer-down destroys the
 * sale panel. Page count, page label and arrows all assume twelve cells per page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//Скролл снизу
public class StorageWindowContent : ScrollWindowContentWithArrows
{
    //Объект ячейки предмета
    public GameObject itemObject;

    /// <summary>
    /// Shows "page / pages", left blank when there is only one page.
    /// </summary>
    public Text pageNum;

    public GameObject infoPanelPos;

    /// <summary>
    /// items[0] is always itemObject; clones occupy index 1 onward.
    /// </summary>
    List<GameObject> items;

    /// <summary>
    /// The one sale panel, reused across taps until OnPointerDown destroys it.
    /// </summary>
    InfoPanel saleInfoPanel;

    void OnEnable()
    {
        PointerDown += OnPointerDown;
    }

    void OnDisable()
    {
        PointerDown -= OnPointerDown;
    }

    /// <summary>
    /// Hides the base Start, so base.Start is called explicitly first; the template's handlers are
    /// subscribed once here, while clones get theirs in UpdateList.
    /// </summary>
    new void Start()
    {
        base.Start();

        itemObject.GetComponent<StorageItem>().OnClick += OnItemSelect;
        itemObject.GetComponent<StorageItem>().OnClickTimeOut += OnItemHold;

        items = new List<GameObject>();
        items.Add(itemObject);

        // Subscribed in Start and removed in OnDestroy, so the list keeps rebuilding while the
        // window is disabled.
        Profile.instance.OnResourcesChange += OnResourcesChange;
        OnResourcesChange();

        ShowTab(0);
    }

    void OnDestroy()
    {
        Profile.instance.OnResourcesChange -= OnResourcesChange;
    }

    /// <summary>
    /// The parameters are ignored; any change rebuilds the whole list, and the defaults allow a
    /// direct call with no arguments.
    /// </summary>
    public void OnResourcesChange(Profile profile = null, ResourceKind kind = ResourceKind.None, int delta = 0)
    {
        UpdateList();
    }

    private void UpdateList()
    {
        // Always removes index 1, so the template at index 0 survives; handlers are removed before
        // each clone is destroyed.
        while (items.Count > 1)
        {
            items[1].GetComponent<StorageItem>().OnClick -= OnItemSelect;
            items[1].GetComponent<StorageItem>().OnClickTimeOut -= OnItemHold;
            Destroy(items[1]);
            items.RemoveAt(1);
        }
        // This order sets the display order within the owned group and within the empty group.
        ResourceKind[] resourceKinds = new ResourceKind[]
        {
            ResourceKind.Runes,
            ResourceKind.Doubloons,
            ResourceKind.ArenaTickets,
            ResourceKind.ChainLinks,
            ResourceKind.BlueGems,
            ResourceKind.RedGems,
            ResourceKind.GoldGems,
            ResourceKind.BlueMasks,
            ResourceKind.RedMasks,
            ResourceKind.GoldMasks,
            ResourceKind.BlueArmorScrolls,
            ResourceKind.BlueWeaponScrolls,
            ResourceKind.BlueHelmetScrolls,
            ResourceKind.RedArmorScrolls,
            ResourceKind.RedWeaponScrolls,
            ResourceKind.RedHelmetScrolls,
            ResourceKind.GoldArmorScrolls,
            ResourceKind.GoldWeaponScrolls,
            ResourceKind.GoldHelmetScrolls,
            ResourceKind.BlueTomes,
            ResourceKind.RedTomes,
            ResourceKind.GoldTomes,
        };

        List<ResourceKind> nonEmptyArray = new List<ResourceKind>();
        List<ResourceKind> emptyArray = new List<ResourceKind>();

        for (int i = 0; i < resourceKinds.Length; i++)
        {
            // A count below 1 is empty. For example, if only Runes and RedGems are owned, the
            // order is Runes, RedGems, then Doubloons, ArenaTickets and the rest.
            if (Profile.instance.GetResource(resourceKinds[i]) < 1)
            {
                emptyArray.Add(resourceKinds[i]);
            }
            else
            {
                nonEmptyArray.Add(resourceKinds[i]);
            }
        }

        List<ResourceKind> resourceKindSortedList = new List<ResourceKind>();
        resourceKindSortedList.AddRange(nonEmptyArray);
        resourceKindSortedList.AddRange(emptyArray);

        List<StorageItem.StorageItemInfo> itemsInfo = new List<StorageItem.StorageItemInfo>();
        for (int i = 0; i < resourceKindSortedList.Count; i++)
        {
            itemsInfo.Add(new StorageItem.StorageItemInfo(resourceKindSortedList[i],Profile.instance.GetResource(resourceKindSortedList[i])));
        }

        // While true, the next entry goes into itemObject itself rather than into a clone.
        bool firstItemWasSet = true;
        itemObject.SetActive(false);
        for (int i = 0; i < itemsInfo.Count; i++)
        {
            if (firstItemWasSet)
            {
                firstItemWasSet = false;
                itemObject.SetActive(true);
                itemObject.GetComponent<StorageItem>().info = itemsInfo[i];
                continue;
            }

            GameObject go = Instantiate(itemObject);
            go.name = "Item" + i;
            // Passing false keeps the clone's local layout values, so it sits beside the template
            // under the same parent.
            go.transform.SetParent(itemObject.transform.parent, false);
            go.GetComponent<StorageItem>().info = itemsInfo[i];
            go.GetComponent<StorageItem>().OnClick += OnItemSelect;
            go.GetComponent<StorageItem>().OnClickTimeOut += OnItemHold;
            items.Add(go);
        }
        // Scrolling is enabled only when there are more than twelve cells, one page's worth.
        scroll.enabled = items.Count > 12;
        OnScrollValueChange();
    }

    public void OnScrollValueChange()
    {
        // Ceiling of count over twelve: 12 cells give 11/12+1 = 1 page, 13 cells give 2, and 22
        // cells give 2.
        var maxPages = (items.Count - 1) / 12 + 1;
        // Maps normalized position 0..1 onto pages 1..maxPages; with 2 pages, 0.4 gives round(1.4)
        // = 1 and 0.6 gives round(1.6) = 2. The clamp keeps the page within 1..maxPages even if
        // the position leaves 0..1.
        int currPage = (int)Mathf.Round((scroll.horizontalNormalizedPosition * (-1 + maxPages)) + 1);
        currPage = Mathf.Min(Mathf.Max(currPage, 1), maxPages);
        PageChanged(currPage, maxPages);
        HideArrowsIfScrollStops();
    }

    private void OnItemSelect(BaseActionButton item)
    {
        // Taps are ignored while an info panel already covers the screen.
        if (InfoPanelsManager.instance.IsInfoPanel)
            return;  //Экран затемнен информационной панелью

        StorageItem itemNode = item as StorageItem;
        if (saleInfoPanel == null)
        {
            // Created on the first tap only; later taps just swap its info.
            saleInfoPanel = InfoPanelsManager.instance.ShowInfoPanel("StorageSalePanel", infoPanelPos.transform, true, false);
        }
        saleInfoPanel.GetComponent<StorageSalePanel>().info = itemNode.info;
    }

    private void OnItemHold(BaseActionButton item)
    {
        StorageItem itemNode = item as StorageItem;

        // A new panel is shown on each hold, placed at the held cell's container.
        InfoPanel startUpgradeInfoPanel = InfoPanelsManager.instance.ShowInfoPanel("StorageItemPanel", itemNode.container, false, true);
        startUpgradeInfoPanel.GetComponent<StorageItemPanel>().title.text = ItemText.getResourceName(itemNode.info.resourceKind);
        startUpgradeInfoPanel.GetComponent<StorageItemPanel>().description.text = ItemText.getResourceDescription(itemNode.info.resourceKind);
    }

    private void PageChanged(int page, int pages)
    {
        if (pages < 2)
            pageNum.text = string.Empty;
        else
            pageNum.text = page + " / " + pages;
        ChangeArrowsStatus(page, pages);

    }

    /// <summary>
    /// Fired by the base class's PointerDown event.
    /// </summary>
    void OnPointerDown()
    {
        if (saleInfoPanel != null)
        {
            Destroy(saleInfoPanel.gameObject);
            saleInfoPanel = null;
        }
    }
}

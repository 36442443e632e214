/*
 * Lists each active language from Info.languages as an item and groups the items four per page
 * into copies of a hidden page prefab. A "page / pages" label follows the scroll position. Start
 * builds everything once, then calls OnScrollValueChange so the counter and arrows are right
 * before any scrolling. Pointer events from the base class go to a ScrollWindowPageHandler, which
 * gets the scroll rect and GetNeededPage to find the current page. Destroying the panel raises
 * OnPanelClosed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LanguageSelectionPanel : ScrollWindowContentWithArrows
{
    [HideInInspector] public SettingsLanguage settingsLanguageItem;
    public delegate void LanguageDel();
    public event LanguageDel OnPanelClosed;

    [SerializeField] private ScrollWindowPage pagePrefab;
    public GameObject itemPrefab;

    public Text pageNum;

    private List<GameObject> items;
    private List<ScrollWindowPage> scrollPages;
    private int _storeId;
    private ScrollWindowPageHandler pageHandler;
    private readonly int _itemsInPage = 4;

    void OnEnable()
    {
        base.OnEnable();
        // The handlers are removed again in OnDisable, so enabling the panel again does not add
        // them twice.
        PointerUp += OnPointerUp;
        PointerDown += OnPointerDown;
    }

    void OnDisable()
    {
        base.OnDisable();
        PointerUp -= OnPointerUp;
        PointerDown -= OnPointerDown;
    }

    void Awake()
    {
        pageHandler = GetComponent<ScrollWindowPageHandler>();
    }

    void Start()
    {
        base.Start();
        pageHandler.Setup(scroll, GetNeededPage);
        Fill();
        itemPrefab.SetActive(false);
        pagePrefab.gameObject.SetActive(false);
        OnScrollValueChange();
    }

    void OnDestroy()
    {
        if (OnPanelClosed != null)
            OnPanelClosed();
    }

    public void OnScrollValueChange()
    {
        int page = 0, pages = 0;
        GetPageAndPages(ref page, ref pages);
        PageChanged(page, pages);
        HideArrowsIfScrollStops();
        pageHandler.CheckScrollPhase(isDragging);
    }

    private void GetPageAndPages(ref int page, ref int pages)
    {
        int itemsCount = items.Count;
        // Integer division gives the page count rounded up: 10 items give 9/4+1 = 3 pages. A
        // scroll position of 0.6 then gives round(0.6*2+1) = 2, clamped to 1..pages.
        pages = (itemsCount - 1) / _itemsInPage + 1;
        page = Mathf.RoundToInt(scroll.horizontalNormalizedPosition * (pages - 1) + 1);
        page = Mathf.Min(Mathf.Max(page, 1), pages);
    }

    void Fill()
    {
        items = new List<GameObject>();
        scrollPages = new List<ScrollWindowPage>();
        int numberOfitems = 0;

        CreateItems(ref numberOfitems);
        CreatePages(numberOfitems);
    }

    private void CreateItems(ref int numberOfitems)
    {
        for (int i = 0; i < Info.languages.Length; i++)
        {
            // Inactive languages are skipped, so item names keep their index in Info.languages and
            // can have gaps.
            if (!Info.languages[i].isActive) continue;

            GameObject obj = Instantiate(itemPrefab) as GameObject;
            obj.name = "Item" + i;
            var item = obj.GetComponent<SettingsLanguageItem>();
            item.SetLanguage(Info.languages[i]);
            items.Add(obj);
            numberOfitems++;
        }
    }

    private void CreatePages(int numberOfitems)
    {
        int itemsCount = _itemsInPage;
        var pageCount = System.Math.Ceiling((double)numberOfitems / (double)itemsCount);

        for (int i = 0; i < pageCount; i++)
        {
            GameObject newPage = Instantiate(pagePrefab.gameObject);
            var script = newPage.GetComponent<ScrollWindowPage>();
            script.Setup(2);
            script.TransformComponent.SetParent(pagePrefab.TransformComponent.parent, false);

            // Page i takes items i*4 to i*4+3, and the break stops at the item count, so 10 items
            // leave two on the third page.
            for (int j = (i * itemsCount); j < (i * itemsCount + itemsCount); j++)
            {
                if (j == numberOfitems) 
                    break;
                script.AddItem(items[j]);
            }
            script.PlaceItems(false);
            scrollPages.Add(script);
        }
    }

    void PageChanged(int page, int pages)
    {
        pageNum.text = page + " / " + pages;

        ChangeArrowsStatus(page, pages);
    }

    void OnPointerUp()
    {
        pageHandler.OnPointerUp();
    }

    void OnPointerDown()
    {
        pageHandler.OnPointerDown();
    }

    private ScrollWindowPage GetNeededPage()
    {
        int page = 0, pages = 0;
        GetPageAndPages(ref page, ref pages);
        // page counts from 1, while the list counts from 0.
        return scrollPages[page - 1];
    }
}

/*
 * Builds a paged store grid for the store type passed in as window data. Items are taken from
 * Info.store entries whose store id matches, and discounted items come first. Pages hold eight
 * items, or three when isSmall is set. Scroll position is turned into a page number that drives
 * the label, the arrows and the page handler's snap target. Sale events either open a resource
 * panel or play a secondary buy effect. A later item-shown event plays the primary effect from the
 * stored sale position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StoreWindowContentWithPages : ScrollWindowContentWithArrows
{
	[SerializeField]
	private ScrollWindowPage pagePrefab;

	public GameObject itemPrefab;

	public Text title;

	public Text pageNum;

	public bool isSmall;

	private List<GameObject> items;

	private List<ScrollWindowPage> scrollPages;

	private int _storeId;

	private ScrollWindowPageHandler pageHandler;

	private ScrollWindow scrollWindow;

	private BuyItemWindowAnimator windowAnimator;

	private Vector3 startParticlePosition;

	private readonly int smallItemsCount = 3;

	private readonly int hugeItemsCount = 8;

	private void OnEnable()
	{
		base.OnEnable();
		base.PointerUp = (Action)Delegate.Combine(base.PointerUp, new Action(OnPointerUp));
		base.PointerDown += OnPointerDown;
		WindowIndicators.ItemShownEvent += OnItemShown;
	}

	private void OnDisable()
	{
		base.OnDisable();
		base.PointerUp = (Action)Delegate.Remove(base.PointerUp, new Action(OnPointerUp));
		base.PointerDown -= OnPointerDown;
		WindowIndicators.ItemShownEvent -= OnItemShown;
	}

	private void Awake()
	{
		pageHandler = GetComponent<ScrollWindowPageHandler>();
		scrollWindow = UnityEngine.Object.FindObjectOfType<ScrollWindow>();
		windowAnimator = GetComponent<BuyItemWindowAnimator>();
	}

	/// <summary>
	/// Detaches the sale handler from every created item.
	/// </summary>
	private void OnDestroy()
	{
		foreach (GameObject item in items)
		{
			item.GetComponent<StoreItem>().SoldAction -= OnSoldAction;
		}
	}

	/// <summary>
	/// ConfigureStoreType must run before Fill, because Fill filters items by _storeId. Item and
	/// page clones are never activated themselves, so they must be made while the templates are
	/// still active. The templates are hidden only after Fill.
	/// </summary>
	private void Start()
	{
		base.Start();
		pageHandler.Setup(scroll, GetNeededPage);
		ConfigureStoreType();
		Fill();
		itemPrefab.SetActive(false);
		pagePrefab.gameObject.SetActive(false);
		OnScrollValueChange();
	}

	public void OnScrollValueChange()
	{
		int page = 0;
		int pages = 0;
		GetPageAndPages(out page, out pages);
		PageChanged(page, pages);
		HideArrowsIfScrollStops();
		pageHandler.CheckScrollPhase(isDragging);
	}

	private void GetPageAndPages(out int page, out int pages)
	{
		// Same ceiling division as in CreatePages. For 10 items at 8 per page: (10 - 1) / 8 + 1 =
		// 2 pages.
		pages = (items.Count - 1) / ((!isSmall) ? hugeItemsCount : smallItemsCount) + 1;
		page = (int)Mathf.Round(scroll.horizontalNormalizedPosition * ((float)pages - 1f) + 1f);
		page = Mathf.Min(Mathf.Max(page, 1), pages);
	}

	private void ConfigureStoreType()
	{
		// The window data is read as an int and treated as a store type. Unhandled types are
		// logged, but _storeId is still set.
		StoreType storeType = (StoreType)(int)base.windowData;
		_storeId = (int)storeType;
		switch (storeType)
		{
		case StoreType.city:
			ShowTab(0);
			break;
		case StoreType.arena:
			ShowTab(1);
			break;
		default:
			Debug.LogError("store type not handled: " + storeType);
			break;
		}
	}

	private void Fill()
	{
		items = new List<GameObject>();
		scrollPages = new List<ScrollWindowPage>();
		int numberOfitems = 0;
		CreateItems(ref numberOfitems);
		CreatePages(numberOfitems);
	}

	/// <summary>
	/// numberOfitems counts every matched entry, so it ends equal to items.Count. Discounted items
	/// come first, then plain ones, each in Info.store order.
	/// </summary>
	private void CreateItems(ref int numberOfitems)
	{
		List<GameObject> plainItems = new List<GameObject>();
		List<GameObject> discountedItems = new List<GameObject>();
		for (int i = 0; i < Info.store.Length; i++)
		{
			if (Info.store[i].storeId == _storeId)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(itemPrefab);
				gameObject.name = "Item" + i;
				StoreItem component = gameObject.GetComponent<StoreItem>();
				component.info = Info.store[i];
				component.SoldAction += OnSoldAction;
				if (Info.store[i].discount > 0)
				{
					discountedItems.Add(gameObject);
				}
				else
				{
					plainItems.Add(gameObject);
				}
				numberOfitems++;
			}
		}
		items.AddRange(discountedItems);
		items.AddRange(plainItems);
	}

	private void CreatePages(int numberOfitems)
	{
		int itemsPerPage = (!isSmall) ? hugeItemsCount : smallItemsCount;
		// For 10 items at 8 per page, the count rounds up to 2 pages. The second page gets items 8
		// and 9, and the inner loop stops at index 10. Unlike the storage window, no filler items
		// are added.
		double pageCount = Math.Ceiling((double)numberOfitems / (double)itemsPerPage);
		for (int i = 0; i < pageCount; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(pagePrefab.gameObject);
			ScrollWindowPage component = gameObject.GetComponent<ScrollWindowPage>();
			component.Setup(2);
			component.TransformComponent.SetParent(pagePrefab.TransformComponent.parent, false);
			for (int j = i * itemsPerPage; j < i * itemsPerPage + itemsPerPage; j++)
			{
				if (j == numberOfitems)
				{
					break;
				}
				component.AddItem(items[j]);
			}
			component.PlaceItems(isSmall);
			scrollPages.Add(component);
		}
	}

	private void PageChanged(int page, int pages)
	{
		// The label always shows "page / pages", even for a single page.
		pageNum.text = page + " / " + pages;
		ChangeArrowsStatus(page, pages);
	}

	private void OnPointerUp()
	{
		pageHandler.OnPointerUp();
	}

	private void OnPointerDown()
	{
		pageHandler.OnPointerDown();
	}

	private ScrollWindowPage GetNeededPage()
	{
		int page = 0;
		int pages = 0;
		GetPageAndPages(out page, out pages);
		return scrollPages[page - 1];
	}

	/// <summary>
	/// The sale position is stored so that OnItemShown can later start the primary effect from it.
	/// Primary resources open the resource panel. Other resources animate the storage button and
	/// play the secondary effect at the sale position.
	/// </summary>
	private void OnSoldAction(ResourceCount resource, bool isPrimaryResource, Vector3 position)
	{
		startParticlePosition = position;
		if (isPrimaryResource)
		{
			scrollWindow.ShowResourcePanel(resource.kind);
		}
		else
		{
			windowAnimator.ShowStorageButtonIcon();
			windowAnimator.ShowSecondaryBuyEffect(position);
		}
	}

	private void OnItemShown(Vector3 position)
	{
		windowAnimator.ShowPrimaryBuyEffect(startParticlePosition, position);
	}
}

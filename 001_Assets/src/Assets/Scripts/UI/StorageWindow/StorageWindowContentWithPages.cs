/*
 * Builds a paged storage grid of resource tiles and rebuilds it from scratch whenever the
 * profile's resources change. UpdateList runs the cycle: destroy old tiles and pages, read counts
 * for a fixed resource list, create one tile per resource, then group tiles into pages of twelve.
 * The final page is padded with empty filler tiles so every page is full. The scroll position is
 * turned into a one-based page number, which drives the page label, the arrows and the page the
 * page handler snaps to. Tapping a tile opens a shared sale panel, and holding it shows a
 * description panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StorageWindowContentWithPages : ScrollWindowContentWithArrows
{
	[SerializeField]
	private ScrollWindowPage pagePrefab;

	public GameObject itemPrefab;

	public Text pageNum;

	private List<GameObject> items;

	private List<ScrollWindowPage> scrollPages;

	private InfoPanel saleInfoPanel;

	private ScrollWindowPageHandler pageHandler;

	private ResourceKind[] resources;

	private bool isUpdated;

	private readonly int hugeItemsCount = 12;

	/// <summary>
	/// Pointer and resource events are subscribed here and removed in OnDisable, so a disabled
	/// window gets no rebuilds or drag input.
	/// </summary>
	private void OnEnable()
	{
		base.OnEnable();
		base.PointerUp = (Action)Delegate.Combine(base.PointerUp, new Action(OnPointerUp));
		base.PointerDown += OnPointerDown;
		Profile.instance.OnResourcesChange += OnResourcesChange;
	}

	private void OnDisable()
	{
		base.OnDisable();
		base.PointerUp = (Action)Delegate.Remove(base.PointerUp, new Action(OnPointerUp));
		base.PointerDown -= OnPointerDown;
		Profile.instance.OnResourcesChange -= OnResourcesChange;
	}

	private void Awake()
	{
		pageHandler = GetComponent<ScrollWindowPageHandler>();
	}

	/// <summary>
	/// The page handler gets GetNeededPage as a callback, so it can ask which page object matches
	/// the current scroll position. The lists and the resource array must exist before
	/// OnResourcesChange runs the first build.
	/// </summary>
	private void Start()
	{
		base.Start();
		pageHandler.Setup(scroll, GetNeededPage);
		items = new List<GameObject>();
		scrollPages = new List<ScrollWindowPage>();
		CreateResourcesDictionary();
		OnResourcesChange();
		ShowTab(0);
	}

	/// <summary>
	/// The parameters are ignored and every change causes a full rebuild. They have defaults so
	/// Start can call this with no arguments.
	/// </summary>
	public void OnResourcesChange(Profile profile = null, ResourceKind kind = ResourceKind.None, int delta = 0)
	{
		UpdateList();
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

	private void UpdateList()
	{
		DestroyOldItems();
		DestroyOldPages();
		List<StorageItem.StorageItemInfo> itemInfos = GetItemInfos();
		CreateItems(itemInfos);
		CreatePages(itemInfos.Count);
		// Scrolling is enabled only when there is more than one page. With 22 tiles and 12 per
		// page, scrolling is on.
		scroll.enabled = items.Count > hugeItemsCount;
		OnScrollValueChange();
	}

	/// <summary>
	/// Only non-empty tiles respond. The sale panel is created once and then reused, with its info
	/// swapped for each selected tile.
	/// </summary>
	private void OnItemSelect(BaseActionButton item)
	{
		StorageItem component = item as StorageItem;
		if (!component.IsEmpty())
		{
			if (saleInfoPanel == null)
			{
				saleInfoPanel = InfoPanelsManager.instance.ShowInfoPanel("StorageSalePanel", new Vector3(-820f, 0f, -1000f), true, false);
			}
			saleInfoPanel.GetComponent<StorageSalePanel>().info = component.info;
		}
	}

	/// <summary>
	/// The description panel opens only when no other info panel is showing, so a hold does not
	/// stack a second panel.
	/// </summary>
	private void OnItemHold(BaseActionButton item)
	{
		if (!InfoPanelsManager.instance.IsInfoPanel)
		{
			StorageItem storageItem = item as StorageItem;
			InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("StorageItemPanel", storageItem.container, false, true);
			StorageItemPanel component = infoPanel.GetComponent<StorageItemPanel>();
			component.title.text = ItemText.getResourceName(storageItem.info.resourceKind);
			component.description.text = ItemText.getResourceDescription(storageItem.info.resourceKind);
		}
	}

	private void PageChanged(int page, int pages)
	{
		// With a single page the label is blanked instead of showing "1 / 1".
		if (pages < 2)
		{
			pageNum.text = string.Empty;
		}
		else
		{
			pageNum.text = page + " / " + pages;
		}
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
		// GetPageAndPages clamps page to 1..pages, and the list index is zero-based.
		return scrollPages[page - 1];
	}

	private void GetPageAndPages(out int page, out int pages)
	{
		// Ceiling division by twelve. For 22 tiles: (22 - 1) / 12 + 1 = 2 pages.
		pages = (items.Count - 1) / hugeItemsCount + 1;
		// Maps the 0..1 scroll position onto pages 1..pages. With 2 pages, position 0.6 gives
		// round(0.6 * 1 + 1) = 2.
		page = (int)Mathf.Round(scroll.horizontalNormalizedPosition * ((float)pages - 1f) + 1f);
		page = Mathf.Min(Mathf.Max(page, 1), pages);
	}

	private void DestroyOldItems()
	{
		// Tile handlers are detached before each tile is destroyed, so the old tile no longer
		// calls back into this window.
		while (items.Count > 0)
		{
			StorageItem component = items[0].GetComponent<StorageItem>();
			component.OnClick -= OnItemSelect;
			component.OnClickTimeOut -= OnItemHold;
			UnityEngine.Object.Destroy(items[0]);
			items.RemoveAt(0);
		}
	}

	private void DestroyOldPages()
	{
		while (scrollPages.Count > 0)
		{
			UnityEngine.Object.Destroy(scrollPages[0].gameObject);
			scrollPages.RemoveAt(0);
		}
	}

	private void CreateItems(List<StorageItem.StorageItemInfo> itemInfos)
	{
		for (int i = 0; i < itemInfos.Count; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(itemPrefab);
			gameObject.name = "Item" + i;
			StorageItem component = gameObject.GetComponent<StorageItem>();
			component.info = itemInfos[i];
			component.OnClick += OnItemSelect;
			component.OnClickTimeOut += OnItemHold;
			items.Add(gameObject);
			gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Resources with a count of at least one come first, then those with zero. Each group keeps
	/// the order of the resources array.
	/// </summary>
	private List<StorageItem.StorageItemInfo> GetItemInfos()
	{
		List<ResourceKind> ownedKinds = new List<ResourceKind>();
		List<ResourceKind> missingKinds = new List<ResourceKind>();
		List<ResourceKind> orderedKinds = new List<ResourceKind>();
		List<StorageItem.StorageItemInfo> itemInfos = new List<StorageItem.StorageItemInfo>();
		for (int i = 0; i < resources.Length; i++)
		{
			if (Profile.instance.GetResource(resources[i]) < 1)
			{
				missingKinds.Add(resources[i]);
			}
			else
			{
				ownedKinds.Add(resources[i]);
			}
		}
		orderedKinds.AddRange(ownedKinds);
		orderedKinds.AddRange(missingKinds);
		for (int j = 0; j < orderedKinds.Count; j++)
		{
			itemInfos.Add(new StorageItem.StorageItemInfo(orderedKinds[j], Profile.instance.GetResource(orderedKinds[j])));
		}
		return itemInfos;
	}

	private void CreateResourcesDictionary()
	{
		resources = new ResourceKind[22]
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
			ResourceKind.GoldTomes
		};
	}

	private void CreatePages(int numberOfitems)
	{
		double pageCount = Math.Ceiling((double)numberOfitems / (double)hugeItemsCount);
		// Rounds the count up to whole pages. For 22 tiles this gives 2 * 12 = 24 slots, so slots
		// 22 and 23 get filler tiles.
		numberOfitems = (int)pageCount * hugeItemsCount;
		for (int i = 0; i < pageCount; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(pagePrefab.gameObject);
			// After the first build the template page is inactive, and clones copy that state.
			// Each clone is therefore activated explicitly.
			gameObject.SetActive(true);
			ScrollWindowPage component = gameObject.GetComponent<ScrollWindowPage>();
			component.Setup(4);
			component.TransformComponent.SetParent(pagePrefab.TransformComponent.parent, false);
			for (int j = i * hugeItemsCount; j < i * hugeItemsCount + hugeItemsCount; j++)
			{
				if (j == numberOfitems)
				{
					break;
				}
				if (j >= items.Count)
				{
					component.AddItem(CreateDummyItem());
				}
				else
				{
					component.AddItem(items[j]);
				}
			}
			component.PlaceItems(false);
			scrollPages.Add(component);
		}
		// Hides the template page so that only the cloned pages are visible.
		pagePrefab.gameObject.SetActive(false);
	}

	/// <summary>
	/// Creates a filler tile with null info. It is used only to pad the last page and is not added
	/// to items.
	/// </summary>
	private GameObject CreateDummyItem()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(itemPrefab);
		gameObject.name = "Item Maket";
		StorageItem component = gameObject.GetComponent<StorageItem>();
		component.info = null;
		gameObject.SetActive(true);
		return gameObject;
	}
}

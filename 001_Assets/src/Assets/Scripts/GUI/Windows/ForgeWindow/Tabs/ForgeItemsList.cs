/*
 * Shows the profile's items as a paged grid filtered by item kind, and hands the selected item to
 * the enhance and refinement tabs. Filter buttons and item cells call back into
 * OnFilterButtonSelect and OnItemSelect. The selectedItem setter marks the matching cells and
 * forwards the item to both tabs. UpdateItemsList rebuilds the grid when the filter changes or the
 * profile raises OnItemsCountChange, which Start subscribes to and OnDestroy unsubscribes from.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

public class ForgeItemsList : ScrollWindowContentWithArrows
{
	private const int cellsCount = 6;
	
	public ItemProfile selectedItem
	{
		set
		{
			mSelectedItem = value;
			UpdateSelectedItem();
		}
		get
		{
			return mSelectedItem;
		}
	}
	ItemProfile mSelectedItem;
	
	public ForgeFilterButton[] filterButtons;
	public Transform itemsContent;
	public GameObject itemObject;

	public Text pageNum;

	public ForgeEnhanceTab enhanceTab;
	public ForgeRefinementTab refinementTab;

	[HideInInspector]
	public bool isSmall;
	
	/// <summary>
	/// None means no filter, so every item is listed.
	/// </summary>
	ItemKind filteredKind = ItemKind.Weapon;

	List<GameObject> items = new List<GameObject>();
	List<ItemProfile> filteredItems = new List<ItemProfile>();



	void Start()
	{
		base.Start();
		foreach (ForgeFilterButton button in filterButtons)
		{
			button.selected = (button.itemKind == filteredKind);
			button.OnSelect += new ForgeFilterButtonEventHandler(OnFilterButtonSelect);
		}
		items.Add(itemObject);
		SetupItemActions(itemObject.GetComponent<ForgeItem>());
		UpdateSelectedItem();
		UpdateItemsList();

		Profile.instance.OnItemsCountChange += new ProfileEventHandler(OnItemsCountChange);
	}

	/// <summary>
	/// Clearing the selection here also passes null to both tabs.
	/// </summary>
	void OnDestroy()
	{
		Profile.instance.OnItemsCountChange -= new ProfileEventHandler(OnItemsCountChange);
		selectedItem = null;
	}

	/// <summary>
	/// button.selected is read before any change, so clicking the active filter clears it to None
	/// and clicking another switches to its kind; every button is then re-marked.
	/// </summary>
	void OnFilterButtonSelect(ForgeFilterButton button)
	{
		if (button.selected)
		{
			filteredKind = ItemKind.None;
		}
		else
		{
			filteredKind = button.itemKind;
		}
		foreach (ForgeFilterButton b in filterButtons)
		{
			b.selected = (b.itemKind == filteredKind);
		}
		UpdateItemsList();
	}

	void OnItemsCountChange(Profile profile)
	{
		UpdateItemsList();
	}
	
	/// <summary>
	/// Keeps the template at index 0 and pads to a multiple of 6 cells, e.g. 13 items give ceil(13
	/// / 6) = 3 pages and 18 cells. Afterwards it selects the first listed item if nothing is
	/// selected, or clears the selection when the filter leaves no items.
	/// </summary>
	void UpdateItemsList()
	{
		for (; items.Count > 1; )
		{
			ForgeItem item = items[1].GetComponent<ForgeItem>();
			item.OnSelect -= new ForgeItemEventHandler(OnItemSelect);
			item.PointerDown -= scroll.OnPointerDown;
			item.PointerUp -= scroll.OnPointerUp;
			Destroy(items[1]);
			items.RemoveAt(1);
		}
		
		filteredItems = new List<ItemProfile>();
		for (int i = 0; i < Profile.instance.items.Count; i++)
		{
			if (filteredKind == ItemKind.None)
			{
				filteredItems.Add(Profile.instance.items[i]);
				continue;
			}
			if (Profile.instance.items[i].info.kind == filteredKind)
			{
				filteredItems.Add(Profile.instance.items[i]);
			}
		}

		bool isFirst = true;
		itemObject.SetActive(false);
		int itemCount = Mathf.Max(filteredItems.Count, cellsCount);
		itemCount = (int)Mathf.Ceil((float)itemCount / cellsCount) * cellsCount;
		for (int i = 0; i < itemCount; i++)
		{
			if (isFirst)
			{
				isFirst = false;
				itemObject.SetActive(true);
				ForgeItem item = itemObject.GetComponent<ForgeItem>();
				if (i < filteredItems.Count)
				{
					item.item = filteredItems[i];
					item.selected = (itemObject.GetComponent<ForgeItem>().item == selectedItem);

					// Only the template cell gets its back tinted here; an empty template cell is
					// reset to white.
					if (item.selected)
					{
						item.back.color = new Color(211f / 255f, 160f / 255f, 99f / 255f);
					}					
				}
				else
				{
					item.item = null;
					item.selected = false;
					item.back.color = Color.white;
				}
			}
			else
			{
				GameObject currentItem = Instantiate(itemObject) as GameObject;
				currentItem.name = "Item" + i;
				currentItem.transform.SetParent(itemObject.transform.parent, false);
				ForgeItem item = currentItem.GetComponent<ForgeItem>();
				SetupItemActions(item);
				if (i < filteredItems.Count)
				{
					item.item = filteredItems[i];
					item.selected = (item.item == selectedItem);
				}
				else
				{
					item.item = null;
					item.selected = false;
				}

				items.Add(currentItem);
			}
		}
		scroll.verticalNormalizedPosition = 0f;
		OnScrollValueChange();
		
		if (selectedItem == null && filteredItems.Count > 0)
		{
			// items[0] is the template, which holds filteredItems[0] at this point.
			selectedItem = items[0].GetComponent<ForgeItem>().item;
		}
		else if (filteredItems.Count == 0)
		{
			selectedItem = null;
		}
		
		Vector3 position = itemsContent.localPosition;
		position.y = 0f;
		itemsContent.localPosition = position;
	}
	
	void OnItemSelect(ForgeItem item)
	{
		selectedItem = item.item;
	}
	
	/// <summary>
	/// Every cell holding the selected item is marked, and the item, or null, is forwarded to both
	/// tabs.
	/// </summary>
	void UpdateSelectedItem()
	{
		foreach (GameObject currentItem in items)
		{
			if (selectedItem != null)
			{
				currentItem.GetComponent<ForgeItem>().selected = (currentItem.GetComponent<ForgeItem>().item == selectedItem);
			}
			else
			{
				currentItem.GetComponent<ForgeItem>().selected = false;
			}
		}
		enhanceTab.selectedItem = mSelectedItem;
		refinementTab.selectedItem = mSelectedItem;
	}

	/// <summary>
	/// 0 items still give 1 page, and scroll position 1 is page 1.
	/// </summary>
	public void OnScrollValueChange()
	{
		int itemsCount = filteredItems.Count;
		
		int maxPage = (itemsCount - 1) / cellsCount + 1;

		int currentPage = (int)Mathf.Round((1f - scroll.verticalNormalizedPosition) * (maxPage - 1f) + 1f);
		
		PageChanged(currentPage, maxPage);

		HideArrowsIfScrollStops();
	}
	
	void PageChanged(int page, int pages)
	{
		pageNum.text = page + " / " + pages;
		ChangeArrowsStatus(page, pages);
	}

	void SetupItemActions(ForgeItem forgeItem)
	{
		forgeItem.OnSelect += new ForgeItemEventHandler(OnItemSelect);
		forgeItem.PointerDown += scroll.OnPointerDown;
		forgeItem.PointerUp += scroll.OnPointerUp;
		
		forgeItem.AddActions();
	}
}

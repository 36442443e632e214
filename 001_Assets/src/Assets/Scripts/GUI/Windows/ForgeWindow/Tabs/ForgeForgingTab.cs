/*
 * Shows the player's forging scrolls as a paged grid of cells, plus a preview of what the selected
 * scroll would forge. A cell click goes through OnItemSelect to the selectedScrollKind setter. The
 * setter rolls a random matching ItemInfo into forgeItem and redraws the preview through
 * UpdateSelectedItem. OnForgeButtonClick spends metal, gems and one scroll on forgeItem, adds the
 * item to the profile, clears the selection and rebuilds the grid. After Start, currentItems keeps
 * the scene's template cell at index 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

public class ForgeForgingTab : ScrollWindowContentWithArrows
{
	/// <summary>
	/// Cells per page: the grid is padded with empty cells to a multiple of this, and the page
	/// count divides by it.
	/// </summary>
	private const int cellsCount = 6;
	
	public GameObject itemObject;

	public Text pageNum;

	public ForgeAnimationItem animationItem;
	
	public GameObject unselectedIcon;
	public GameObject icon;
	public Image iconRarityType;
	public GameObject iconImage;
	public GameObject scrollImage;
	public Image gemsBackImage;
	public Image gemsBackFader;
	public Image gemsImage;
	public Text gemsFirstCount;
	public Text gemsSecondCount;
	public Text gemsFullCount;
	public GameObject countPanel;
	public GameObject attackSpeedParam;
	public GameObject hpParam;
	public Text attackSpeedValue;
	public Text hpValue;
	public Text itemTitle;
	public Text scrollsCount;
	
	public GameObject unselectedForgeButton;
	public GameObject disabledForgeButton;
	public GameObject enabledForgeButton;
	public Text unselectedForgeLabel;
	public Text selectedForgeLabel;

	[HideInInspector]
	public bool isSmall;

	/// <summary>
	/// Set by OnForgeButtonClick and never cleared in this class, so after the first forge
	/// UpdateItemsList no longer resets the scroll position.
	/// </summary>
	bool _forgePressed;

	/// <summary>
	/// Every entry of Info.items whose rarity and kind match the scroll's is a candidate, and one
	/// is picked at random; None or no match leaves forgeItem null. Each set re-rolls, even with
	/// the same kind, and redraws the preview.
	/// </summary>
	public ResourceKind selectedScrollKind
	{
		set
		{
			mSelectedScrollKind = value;
			forgeItem = null;
			if (mSelectedScrollKind != ResourceKind.None)
			{
				List<ItemInfo> items = new List<ItemInfo>();
				RarityKind rarityKind = InfoTypes.GetRarityByResource(mSelectedScrollKind);
				ItemKind itemKind = InfoTypes.GetItemKindByResource(mSelectedScrollKind);
				for (int i = 0; i < Info.items.Length; i++)
				{
					if (Info.items[i].rarity == (int)rarityKind && Info.items[i].kind == itemKind)
					{
						items.Add(Info.items[i]);
					}
				}
				if (items.Count > 0)
				{
					forgeItem = items[UnityEngine.Random.Range(0, items.Count)];
				}
			}
			UpdateSelectedItem();
		}
		get
		{
			return mSelectedScrollKind;
		}
	}
	ResourceKind mSelectedScrollKind;

	List<GameObject> currentItems = new List<GameObject>();
	List<ResourceKind> filteredScrollKinds = new List<ResourceKind>();

	ItemInfo forgeItem;

	/// <summary>
	/// The template must be registered and wired first, because UpdateItemsList keeps index 0 and
	/// only clones and wires the cells after it.
	/// </summary>
	void Start()
	{
		base.Start();
		currentItems.Add(itemObject);
		SetupItemActions(itemObject.GetComponent<ForgeForgingItem>());
		UpdateSelectedItem();
		UpdateItemsList();
	}

	void SetupItemActions(ForgeForgingItem forgeItem)
	{
		forgeItem.OnSelect += new ForgeForgingItemEventHandler(OnItemSelect);
		forgeItem.PointerDown += scroll.OnPointerDown;
		forgeItem.PointerUp += scroll.OnPointerUp;
		
		forgeItem.AddActions();
	}
	
	void OnItemStateChange(ItemProfile item)
	{
		UpdateItemsList();
	}
	
	/// <summary>
	/// Collects the scroll kinds the profile owns at least one of, in the fixed order below, and
	/// pads with empty cells. Example: 7 owned kinds give max(7, 6) = 7 and ceil(7 / 6) = 2 pages,
	/// so 12 cells with the last 5 empty; no owned kinds still give 6 empty cells.
	/// </summary>
	void UpdateItemsList()
	{
		// Handlers are removed before Destroy so destroyed clones no longer call into the scroll
		// or this tab.
		for (; currentItems.Count > 1; )
		{
			currentItems[1].GetComponent<ForgeForgingItem>().OnSelect -= new ForgeForgingItemEventHandler(OnItemSelect);
			currentItems[1].GetComponent<ForgeForgingItem>().PointerUp -= scroll.OnPointerUp;
			currentItems[1].GetComponent<ForgeForgingItem>().PointerDown -= scroll.OnPointerDown;
			Destroy(currentItems[1]);
			currentItems.RemoveAt(1);
		}

		ResourceKind[] currentKinds = new ResourceKind[]
		{
			ResourceKind.BlueWeaponScrolls,
			ResourceKind.BlueArmorScrolls,
			ResourceKind.BlueHelmetScrolls,
			ResourceKind.RedWeaponScrolls,
			ResourceKind.RedArmorScrolls,
			ResourceKind.RedHelmetScrolls,
			ResourceKind.GoldWeaponScrolls,
			ResourceKind.GoldArmorScrolls,
			ResourceKind.GoldHelmetScrolls
		};
		filteredScrollKinds = new List<ResourceKind>();
		for (int i = 0; i < currentKinds.Length; i++)
		{
			if (Profile.instance.GetResource(currentKinds[i]) > 0)
			{
				filteredScrollKinds.Add(currentKinds[i]);
			}
		}

		bool isFirst = true;
		itemObject.SetActive(false);
		int itemCount = Mathf.Max(filteredScrollKinds.Count, cellsCount);
		itemCount = (int)Mathf.Ceil((float)itemCount / cellsCount) * cellsCount;
		// itemCount is at least cellsCount, so the first pass always runs and reactivates the
		// template before any clone is made from it.
		for (int i = 0; i < itemCount; i++)
		{
			if (isFirst)
			{
				isFirst = false;
				itemObject.SetActive(true);
				ForgeForgingItem item = itemObject.GetComponent<ForgeForgingItem>();
				if (i < filteredScrollKinds.Count)
				{
					item.scrollKind = filteredScrollKinds[i];
					item.selected = (itemObject.GetComponent<ForgeForgingItem>().scrollKind == selectedScrollKind);
				}
				else
				{
					item.scrollKind = ResourceKind.None;
					item.selected = false;
				}
			}
			else
			{
				// The clone copies the template's current state, so its kind and selection are
				// overwritten below and its events are wired anew.
				GameObject currentItem = Instantiate(itemObject) as GameObject;
				currentItem.name = "Item" + i;
				currentItem.transform.SetParent(itemObject.transform.parent, false);
				ForgeForgingItem item = currentItem.GetComponent<ForgeForgingItem>();
				SetupItemActions(item);
				if (i < filteredScrollKinds.Count)
				{
					item.scrollKind = filteredScrollKinds[i];
					item.selected = (item.scrollKind == selectedScrollKind);
				}
				else
				{
					item.scrollKind = ResourceKind.None;
					item.selected = false;
				}
				currentItems.Add(currentItem);
			}
		}
		if (!_forgePressed)
		{
			scroll.verticalNormalizedPosition = 0f;
		}
		OnScrollValueChange();

		// With no scrolls left, the selection is cleared so the preview falls back to its empty
		// state.
		if (filteredScrollKinds.Count == 0)
		{
			selectedScrollKind = ResourceKind.None;
		}
	}

	/// <summary>
	/// Clicking the selected cell deselects it, and clicking another cell selects its kind. An
	/// empty cell carries None, so clicking it also clears the selection.
	/// </summary>
	void OnItemSelect(ForgeForgingItem item)
	{
		if (selectedScrollKind == item.scrollKind)
		{
			selectedScrollKind = ResourceKind.None;
		}
		else
		{
			selectedScrollKind = item.scrollKind;
		}
	}

	void SetEmptyTextLabels()
	{
		itemTitle.text = string.Empty;
		gemsFirstCount.text = string.Empty;
		gemsSecondCount.text = string.Empty;
		gemsFullCount.text = string.Empty;
	}
	
	/// <summary>
	/// Draws one of three states: nothing to forge (no kind, or none of that scroll owned); a
	/// scroll with no matching item (disabled button, cost 0); or a rolled item with its stats and
	/// costs. The button is enabled only with at least gemsCount gems of the item's rarity and at
	/// least craftPrice metal.
	/// </summary>
	void UpdateSelectedItem()
	{
		foreach (GameObject currentItem in currentItems)
		{
			if (selectedScrollKind != ResourceKind.None)
			{
				currentItem.GetComponent<ForgeForgingItem>().selected = (currentItem.GetComponent<ForgeForgingItem>().scrollKind == selectedScrollKind);
			}
			else
			{
				currentItem.GetComponent<ForgeForgingItem>().selected = false;
			}
		}
		if (selectedScrollKind == ResourceKind.None || 
			Profile.instance.GetResource(selectedScrollKind) == 0)
		{
			unselectedIcon.SetActive(true);
			icon.SetActive(false);
			scrollImage.SetActive(false);
			gemsImage.gameObject.SetActive(false);
			countPanel.SetActive(false);
			attackSpeedParam.SetActive(false);
			hpParam.SetActive(false);
			SetEmptyTextLabels();
			scrollsCount.text = string.Empty;
			unselectedForgeButton.SetActive(true);
			disabledForgeButton.SetActive(false);
			enabledForgeButton.SetActive(false);
			unselectedForgeLabel.gameObject.SetActive(true);
			unselectedForgeLabel.text = Strings.instance["UnactiveForgeButton"];
			selectedForgeLabel.text = string.Empty;
		}
		else
		{
			scrollImage.SetActive(true);
			scrollImage.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)selectedScrollKind);
			if (forgeItem == null)
			{
				unselectedIcon.SetActive(true);
				icon.SetActive(false);
				gemsImage.gameObject.SetActive(false);
				countPanel.SetActive(false);
				attackSpeedParam.SetActive(false);
				hpParam.SetActive(false);
				SetEmptyTextLabels();
				scrollsCount.text = "1";
				disabledForgeButton.SetActive(true);
				enabledForgeButton.SetActive(false);
				selectedForgeLabel.text = "0";
				
			}
			else
			{
				// effectType 1 plays the attack sound and any other value plays the HP sound;
				// since the setter calls this method, each new roll plays it.
				SoundID soundID = forgeItem.effectType == 1 ? SoundID.forgeHighAtkItemCreate : SoundID.forgeHighHpItemCreate;
				SoundManager.instance.playEffect(soundID);
				icon.SetActive(true);
				iconImage.GetComponent<Image>().enabled = false;
				iconRarityType.enabled = true;
				unselectedIcon.SetActive(false);
				iconRarityType.sprite = SpriteLoader.instance.getSprite(SpriteType.heroItemBack, forgeItem.rarity);
				iconImage.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite(SpriteType.heroItemIcon, forgeItem.id);
				animationItem.gameObject.SetActive(true);
				animationItem.StartShow(iconImage.GetComponent<Image>().sprite, iconRarityType.sprite, forgeItem.rarity, forgeItem.effectType);
				gemsImage.gameObject.SetActive(true);
				countPanel.SetActive(true);

				// A rarity other than Blue, Red or Gold keeps the BlueGems default.
				ResourceKind resKind = ResourceKind.BlueGems;
				switch ((RarityKind)forgeItem.rarity)
				{
				case RarityKind.Blue:
					resKind = ResourceKind.BlueGems;
					break;
				case RarityKind.Red:
					resKind = ResourceKind.RedGems;
					break;
				case RarityKind.Gold:
					resKind = ResourceKind.GoldGems;
					break;
				}
				gemsImage.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)resKind);
				
				attackSpeedParam.SetActive(forgeItem.attackSpeed > 0);
				hpParam.SetActive(forgeItem.hp > 0);
				attackSpeedValue.text = string.Empty + (int)Mathf.Round(forgeItem.attackSpeed);
				hpValue.text = string.Empty + (int)Mathf.Round(forgeItem.hp);
				itemTitle.text = ItemText.getItemName(forgeItem.id);
				scrollsCount.text = "1";

				// For a rarity outside these cases, first stays false, which disables the button
				// and leaves the gem labels as they were.
				bool first = false;
				switch ((RarityKind)forgeItem.rarity)
				{
				case RarityKind.Blue:
					first = (forgeItem.gemsCount <= Profile.instance.blueGems && forgeItem.craftPrice <= Profile.instance.metal);
					ChangeTab(Profile.instance.blueGems, forgeItem.gemsCount, first);
					break;
				case RarityKind.Red:
					first = (forgeItem.gemsCount <= Profile.instance.redGems && forgeItem.craftPrice <= Profile.instance.metal);
					ChangeTab(Profile.instance.redGems, forgeItem.gemsCount, first);
					break;
				case RarityKind.Gold:
					first = (forgeItem.gemsCount <= Profile.instance.goldGems && forgeItem.craftPrice <= Profile.instance.metal);
					ChangeTab(Profile.instance.goldGems, forgeItem.gemsCount, first);
					break;
				}
				
				disabledForgeButton.SetActive(!first);
				enabledForgeButton.SetActive(first);
				selectedForgeLabel.text = string.Empty + forgeItem.craftPrice;
			}
			unselectedForgeButton.SetActive(false);
			unselectedForgeLabel.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The first label shows owned gems capped at the amount needed, the second shows the need, and
	/// the full count shows everything owned. Example: 3 owned of 5 needed gives "3 /" and "5"; 9
	/// owned gives "5 /" and "5".
	/// </summary>
	void ChangeTab(int firstValue, float secondValue, bool canBuy)
	{
		int firstCount = (firstValue < (int)secondValue) ? firstValue : (int)secondValue;
		gemsFirstCount.text = firstCount + " /";
		gemsSecondCount.text = secondValue.ToString();
		gemsFullCount.text = Utils.formatCountText(firstValue);
		if (canBuy)
		{
			gemsFirstCount.color = new Color(32f / 255.0f, 118f / 255.0f, 48f / 255.0f);
			gemsSecondCount.color = new Color(32f / 255.0f, 118f / 255.0f, 48f / 255.0f);
			gemsBackImage.sprite = Resources.Load<Sprite>("GUI/Windows/Forge/enabledItem");
			gemsBackFader.color = new Color(1f, 1f, 1f, 0f);
		}
		else
		{
			gemsFirstCount.color = new Color(182f / 255.0f, 55f / 255.0f, 29f / 255.0f);
			gemsSecondCount.color = new Color(182f / 255.0f, 55f / 255.0f, 29f / 255.0f);
			gemsBackImage.sprite = Resources.Load<Sprite>("GUI/Windows/Forge/disabledItem");
			Color color = Color.red;
			color.a = 0.33f;
			gemsBackFader.color = color;
		}
	}

	/// <summary>
	/// With integer division, 0 kinds give 1 page and 7 kinds give 2 pages. Scroll position 1 (top)
	/// maps to page 1 and position 0 (bottom) to maxPage; with 3 pages, 0.5 gives 0.5 * 2 + 1 =
	/// page 2.
	/// </summary>
	public void OnScrollValueChange()
	{
		int itemsCount = filteredScrollKinds.Count;
		
		int maxPage = (itemsCount - 1) / cellsCount + 1;

		int currentPage = (int)Mathf.Round((1f - scroll.verticalNormalizedPosition) * (maxPage - 1f) + 1f);
		
		PageChanged(currentPage, maxPage);

		HideArrowsIfScrollStops();
	}

	public void OnForgeButtonClick()
	{
		if (forgeItem == null)
		{
			return;
		}
		Profile.instance.metal -= (int)forgeItem.craftPrice;
		switch ((RarityKind)forgeItem.rarity)
		{
		case RarityKind.Blue:
			Profile.instance.blueGems -= (int)forgeItem.gemsCount;
			break;
		case RarityKind.Red:
			Profile.instance.redGems -= (int)forgeItem.gemsCount;
			break;
		case RarityKind.Gold:
			Profile.instance.goldGems -= (int)forgeItem.gemsCount;
			break;
		}
		Profile.instance.AddResource(selectedScrollKind, -1);
		Profile.instance.AddItem(forgeItem);

		// Clearing the selection before the rebuild leaves forgeItem null and no cell marked.
		selectedScrollKind = ResourceKind.None;

		_forgePressed = true;
		UpdateItemsList();

		SoundManager.instance.playEffect(SoundID.forgeItemCreate);

		// Runs after the preview reset, so the rarity backing stays hidden while StartFin runs.
		iconRarityType.enabled = false;
		animationItem.StartFin();
	}

	void PageChanged(int page, int pages)
	{
		pageNum.text = page + " / " + pages;
		ChangeArrowsStatus(page, pages);
	}
}

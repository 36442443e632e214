/*
 * Runs the unit half of the assault screen: a grid of available units and five slots for the
 * chosen ones. Available units are enslaved bosses and units whose count is above zero. Selection
 * lives in each profile's selected flag, and FillLists rebuilds filteredUnits and selectedUnits
 * from those flags. Every change therefore sets flags first and then calls FillLists, UpdateUnits
 * and UpdateSelectedUnits in that order. Init is called from AssaultWindowContent.Start and needs
 * that component on the same GameObject, since UpdateSelectedUnits refreshes its go-to-map button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AssaultWindowUnitsContent : ScrollWindowContentWithArrows
{
	public GameObject unitItemObject;

	public GameObject selectedUnitItemObject;

	[HideInInspector]
	public List<BaseUnitProfile> filteredUnits;

	[HideInInspector]
	public List<BaseUnitProfile> selectedUnits;

	private AssaultWindowContent heroesContent;

	public List<AssaultUnitItem> unitItems;

	private List<AssaultUnitItem> selectedUnitItems;

	/// <summary>
	/// Calls this component's Start itself, then subscribes both templates and builds the selected
	/// slots before filling the grid and slots.
	/// </summary>
	public void Init()
	{
		Start();
		heroesContent = GetComponent<AssaultWindowContent>();
		FillLists();
		unitItems = new List<AssaultUnitItem>();
		selectedUnitItems = new List<AssaultUnitItem>();
		AssaultUnitItem assaultUnitItem = unitItemObject.GetComponent<AssaultUnitItem>();
		assaultUnitItem.OnClick += OnUnitItemSelect;
		assaultUnitItem.OnClickTimeOut += OnUnitItemHold;
		assaultUnitItem.PointerDown += scroll.OnPointerDown;
		assaultUnitItem.PointerUp += scroll.OnPointerUp;
		unitItems.Add(assaultUnitItem);
		assaultUnitItem = selectedUnitItemObject.GetComponent<AssaultUnitItem>();
		assaultUnitItem.OnClick += OnUnitItemSelect;
		assaultUnitItem.OnClickTimeOut += OnUnitItemHold;
		assaultUnitItem.PointerDown += scroll.OnPointerDown;
		assaultUnitItem.PointerUp += scroll.OnPointerUp;
		selectedUnitItems.Add(assaultUnitItem);
		// Five slot cells in total: i == 0 is the template, which was already subscribed and added
		// above.
		for (int i = 0; i < 5; i++)
		{
			if (i == 0)
			{
				assaultUnitItem = selectedUnitItemObject.GetComponent<AssaultUnitItem>();
				continue;
			}
			GameObject gameObject = Object.Instantiate(selectedUnitItemObject);
			gameObject.name = "Item" + i;
			gameObject.transform.SetParent(selectedUnitItemObject.transform.parent, false);
			assaultUnitItem = gameObject.GetComponent<AssaultUnitItem>();
			assaultUnitItem.OnClick += OnUnitItemSelect;
			assaultUnitItem.OnClickTimeOut += OnUnitItemHold;
			assaultUnitItem.PointerDown += scroll.OnPointerDown;
			assaultUnitItem.PointerUp += scroll.OnPointerUp;
			selectedUnitItems.Add(assaultUnitItem);
		}
		UpdateUnits();
		UpdateSelectedUnits();
		StartCoroutine(TestWait());
	}

	/// <summary>
	/// After 0.01 seconds this rebuilds the grid again and moves the grid's parent by 1e-6 on each
	/// axis.
	/// </summary>
	private IEnumerator TestWait()
	{
		yield return new WaitForSeconds(0.01f);
		UpdateUnits();
		unitItemObject.transform.parent.position += Vector3.one * 1E-06f;
	}

	public void OnScrollValueChange()
	{
		// Pages hold 15 cells, so 31 cells give 30/15+1 = 3 pages.
		int pageCount = (unitItems.Count - 1) / 15 + 1;
		int page = (int)Mathf.Round((1f - scroll.verticalNormalizedPosition) * (float)(pageCount - 1) + 1f);
		ChangeArrowsStatus(page, pageCount);
		HideArrowsIfScrollStops();
	}

	/// <summary>
	/// Both lists are rebuilt from scratch on each call. Bosses count only when Enslaved and units
	/// only when count &gt; 0, and each list is sorted by Comparer.
	/// </summary>
	public void FillLists()
	{
		filteredUnits = new List<BaseUnitProfile>();
		selectedUnits = new List<BaseUnitProfile>();
		BossProfile[] bosses = Profile.instance.bosses;
		foreach (BossProfile bossProfile in bosses)
		{
			if (!bossProfile.Enslaved)
			{
				continue;
			}
			if (bossProfile.selected)
			{
				selectedUnits.Add(bossProfile);
			}
			else
			{
				filteredUnits.Add(bossProfile);
			}
		}
		UnitProfile[] units = Profile.instance.units;
		foreach (UnitProfile unitProfile in units)
		{
			if (unitProfile.count <= 0)
			{
				continue;
			}
			if (unitProfile.selected)
			{
				selectedUnits.Add(unitProfile);
			}
			else
			{
				filteredUnits.Add(unitProfile);
			}
		}
		SortUnits(selectedUnits);
		SortUnits(filteredUnits);
	}

	/// <summary>
	/// Clears every current selection, then flags up to five of the sorted available units, taking
	/// at most one boss. A later boss is skipped without counting. For example, [bossA, bossB, u1,
	/// u2, u3, u4, u5] selects bossA and u1..u4.
	/// </summary>
	public void AutoFill()
	{
		foreach (BaseUnitProfile selectedUnit in selectedUnits)
		{
			selectedUnit.selected = false;
		}
		FillLists();
		bool bossSelected = false;
		int maxSelected = Mathf.Min(5, filteredUnits.Count);
		int selectedCount = 0;
		for (int j = 0; j < filteredUnits.Count; j++)
		{
			// Once the limit is reached, the remaining iterations do nothing.
			if (selectedCount >= maxSelected)
			{
				continue;
			}
			BaseUnitProfile baseUnitProfile = filteredUnits[j];
			if (baseUnitProfile.IsBoss)
			{
				if (!bossSelected)
				{
					baseUnitProfile.selected = true;
					bossSelected = true;
					selectedCount++;
				}
			}
			else
			{
				baseUnitProfile.selected = true;
				selectedCount++;
			}
		}
		FillLists();
		UpdateUnits();
		UpdateSelectedUnits();
	}

	/// <summary>
	/// The cell count is max(count, 15) rounded up to a multiple of 5: 17 units give 20 cells and 3
	/// units give 15. Cells past the list get a null unit.
	/// </summary>
	public void UpdateUnits()
	{
		// Index 0 is the template and is kept; clones are unsubscribed before being destroyed.
		while (unitItems.Count > 1)
		{
			AssaultUnitItem assaultUnitItem = unitItems[1];
			assaultUnitItem.OnClick -= OnUnitItemSelect;
			assaultUnitItem.OnClickTimeOut -= OnUnitItemHold;
			assaultUnitItem.PointerDown -= scroll.OnPointerDown;
			assaultUnitItem.PointerUp -= scroll.OnPointerUp;
			unitItems.Remove(assaultUnitItem);
			Object.Destroy(assaultUnitItem.gameObject);
		}
		int val = Mathf.Max(filteredUnits.Count, 15);
		val = (int)Mathf.Ceil((float)val / 5f) * 5;
		for (int i = 0; i < val; i++)
		{
			AssaultUnitItem assaultUnitItem;
			if (i == 0)
			{
				assaultUnitItem = unitItemObject.GetComponent<AssaultUnitItem>();
			}
			else
			{
				GameObject gameObject = Object.Instantiate(unitItemObject);
				gameObject.name = "Item" + i;
				gameObject.transform.SetParent(unitItemObject.transform.parent, false);
				assaultUnitItem = gameObject.GetComponent<AssaultUnitItem>();
				assaultUnitItem.OnClick += OnUnitItemSelect;
				assaultUnitItem.OnClickTimeOut += OnUnitItemHold;
				assaultUnitItem.PointerDown += scroll.OnPointerDown;
				assaultUnitItem.PointerUp += scroll.OnPointerUp;
				unitItems.Add(assaultUnitItem);
			}
			if (i < filteredUnits.Count)
			{
				assaultUnitItem.unit = filteredUnits[i];
			}
			else
			{
				assaultUnitItem.unit = null;
			}
		}
		CheckScrollState(filteredUnits.Count, 15);
	}

	/// <summary>
	/// Slots past the end of selectedUnits are cleared to null.
	/// </summary>
	public void UpdateSelectedUnits()
	{
		heroesContent.UpdateGotoMapButtonSprite();
		for (int i = 0; i < selectedUnitItems.Count; i++)
		{
			if (i < selectedUnits.Count)
			{
				selectedUnitItems[i].unit = selectedUnits[i];
			}
			else
			{
				selectedUnitItems[i].unit = null;
			}
		}
	}

	/// <summary>
	/// This also handles slot taps, so tapping a chosen unit unflags it. A non-boss is added only
	/// while fewer than 5 are chosen. A boss replaces any chosen boss even when all 5 slots are
	/// full, and otherwise needs a free slot. Empty cells change nothing, but the lists are still
	/// rebuilt.
	/// </summary>
	private void OnUnitItemSelect(BaseActionButton item)
	{
		AssaultUnitItem assaultUnitItem = item as AssaultUnitItem;
		if (selectedUnits.Contains(assaultUnitItem.unit))
		{
			assaultUnitItem.unit.selected = false;
		}
		else if (selectedUnits.Count < 5 && assaultUnitItem.unit != null && !assaultUnitItem.unit.IsBoss)
		{
			assaultUnitItem.unit.selected = true;
		}
		else if (assaultUnitItem.unit != null && assaultUnitItem.unit.IsBoss)
		{
			bool bossReplaced = false;
			foreach (BaseUnitProfile selectedUnit in selectedUnits)
			{
				if (selectedUnit.IsBoss)
				{
					bossReplaced = true;
					selectedUnit.selected = false;
				}
			}
			if (bossReplaced)
			{
				assaultUnitItem.unit.selected = true;
			}
			else if (selectedUnits.Count < 5)
			{
				assaultUnitItem.unit.selected = true;
			}
		}
		FillLists();
		UpdateUnits();
		UpdateSelectedUnits();
	}

	/// <summary>
	/// Opens the unit info panel only when no info panel is already open.
	/// </summary>
	private void OnUnitItemHold(BaseActionButton item)
	{
		if (!InfoPanelsManager.instance.IsInfoPanel)
		{
			AssaultUnitItem assaultUnitItem = item as AssaultUnitItem;
			InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("UnitInfoPanel", assaultUnitItem.container, false, true);
			infoPanel.GetComponent<UnitInfoPanel>().unit = assaultUnitItem.unit;
		}
	}

	private void OnSelectedUnitItemSelect(AssaultUnitItem item)
	{
		if (selectedUnits.Contains(item.unit))
		{
			item.unit.selected = false;
			selectedUnits.Remove(item.unit);
			UpdateSelectedUnits();
		}
	}

	private void SortUnits(List<BaseUnitProfile> units)
	{
		units.Sort((BaseUnitProfile x, BaseUnitProfile y) => Comparer(x, y));
	}

	/// <summary>
	/// Sorts by TotalPower, highest first (12 before 10), with exact ties ordered by Id, highest
	/// first.
	/// </summary>
	private int Comparer(BaseUnitProfile x, BaseUnitProfile y)
	{
		float totalPower = x.TotalPower;
		float totalPower2 = y.TotalPower;
		if (totalPower == totalPower2)
		{
			return y.Id.CompareTo(x.Id);
		}
		return totalPower2.CompareTo(totalPower);
	}
}

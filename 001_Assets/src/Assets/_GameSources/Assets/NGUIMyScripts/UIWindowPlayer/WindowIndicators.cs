/*
 * Drives a row of resource indicator items. init binds the given resource kinds to items by index
 * and deactivates the rest. If the panel is already shown, init hides it, waits one second in a
 * coroutine, then reconfigures and shows it again. Item scale and group spacing follow
 * RescaleTracer through its OnScaleFactorChange event. The isDisplayed flag guards the show and
 * hide paths. The store path puts Teeth in slot 0 and the bought kind in slot 1, then raises the
 * static ItemShownEvent with the slot 1 icon position.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class WindowIndicators : MonoBehaviour {
	public RescaleTracer.TraceDirection ScaleUpdateType;
	public GameObject[] items;
	public HorizontalLayoutGroup itemsGroup;
	private bool isDisplayed;
	/// <summary>
	/// Used when init gets null, so every item is deactivated.
	/// </summary>
	private ResourceKind[] _defaultResourcesToDisplay = new ResourceKind[]{};

	public delegate void WindowIndicatorsEvent(Vector3 position);
	/// <summary>
	/// Starts with an empty handler, so it can be raised without a null check.
	/// </summary>
	public static event WindowIndicatorsEvent ItemShownEvent = position =>  {  };

	public void Start ()
	{
		// Subscribing here relies on RescaleTracer having set instance in its Awake; OnDestroy
		// removes the handler.
		if(RescaleTracer.instance)
			RescaleTracer.instance.OnScaleFactorChange += OnScaleFactorChange;
	}

	public void init(ResourceKind[] resourcesToDisplay)
	{
		if (resourcesToDisplay == null)
		{
			resourcesToDisplay = _defaultResourcesToDisplay;
		}

		// Hide stops all coroutines before the new one starts. This cancels an earlier pending
		// refresh, so only the latest list appears after the one-second wait.
		if (isDisplayed)
		{
			Hide();
			StartCoroutine(updateItems(resourcesToDisplay));
		}
		else
		{
			configureItems(resourcesToDisplay);
			UpdateScale ();
		}
	}

	void UpdateScale()
	{
		float scaleFactor = 0;
		// Only byWidht uses the width factor; byHeight and both use the height factor.
		if (ScaleUpdateType == RescaleTracer.TraceDirection.byWidht) {
			scaleFactor = RescaleTracer.instance.scaleFactorByWidth;
		} else {
			scaleFactor = RescaleTracer.instance.scaleFactorByHeight;
		}
		foreach (var go in items) {
			go.transform.localScale = Vector3.one * scaleFactor;
		}
		if(itemsGroup != null)
		{
			// Spacing grows with the width factor: an item 100 wide gives spacing 20 at factor 1.2
			// and 0 at factor 1. This needs items[0] to have a RectTransform.
			float itemScaleDelta = items[0].GetComponent<RectTransform>().sizeDelta.x;
			itemsGroup.spacing = itemScaleDelta * RescaleTracer.instance.scaleFactorByWidth - itemScaleDelta;
		}
	}

	void OnScaleFactorChange ()
	{
		UpdateScale ();
	}

	IEnumerator updateItems(ResourceKind[] resourcesToDisplay)
	{
		yield return new WaitForSeconds(1);
		configureItems(resourcesToDisplay);
		Show();
	}

	void configureItems(ResourceKind[] resourcesToDisplay)
	{
		// Items pair with kinds by index: 4 items and 2 kinds activate items 0 and 1 and hide
		// items 2 and 3. Kinds beyond the item count are ignored.
		for (int i = 0; i < items.Length; i++) 
		{
			if(i < resourcesToDisplay.Length)
			{
				items[i].GetComponent<ResourceIndicator>().init(resourcesToDisplay[i]);
				items[i].gameObject.SetActive(true);
			}
			else
			{
				items[i].gameObject.SetActive(false);
			}
		}
	}

	public void Show()
	{
		if (isDisplayed)					return;
		isDisplayed = true;
		// Only active items animate in, and the sound plays only if at least one item is active.
		var displayItems = Array.FindAll(items, x => x.activeSelf);
		foreach(var i in displayItems)
		{
			var item = i.GetComponent<ScreenNavigationItem>();
			if(item != null)
			{
				item.Show();
			}
		}

		if(displayItems.Length > 0)
			SoundManager.instance.playEffect(SoundID.resourcePanelShow);
	}

	public void Hide()
	{
		if (!isDisplayed)					return;
		isDisplayed = false;
		StopAllCoroutines();
		foreach(GameObject i in items)
		{
			var item = i.GetComponent<ScreenNavigationItem>();
			if(item != null)
			{
				item.Hide();
			}
		}
	}

	void OnDestroy()
	{
		if(RescaleTracer.instance)
			RescaleTracer.instance.OnScaleFactorChange -= OnScaleFactorChange;
	}

	public void initStoreResource(ResourceKind resourceToDisplay)
	{
		// If slot 1 already shows the same kind, ItemShownEvent is raised again at its icon. A
		// different kind hides slot 1 and shows it again with the new kind.
		if (items[1] != null && items[1].activeSelf)
		{
			if(items[1].GetComponent<ResourceIndicator>()._resourceKind != resourceToDisplay)
			{
				HideSecondItem();
				updateBoughtItem(resourceToDisplay);
			}
			else
			{
				ItemShownEvent(items[1].GetComponent<ResourceIndicator>().icon.transform.position);
			}
		}
		else
		{
			// Clearing the flag lets ShowBoughtItem get past its guard.
			isDisplayed = false;
			updateBoughtItem(resourceToDisplay);
		}
	}

	void configureBoughtItem(ResourceKind resourceToDisplay)
	{
		items[0].GetComponent<ResourceIndicator>().init(ResourceKind.Teeth);
		items[0].gameObject.SetActive(true);
		
		items[1].GetComponent<ResourceIndicator>().initStoreResource(resourceToDisplay);
		items[1].gameObject.SetActive(true);
		
		for (int i = 2; i < items.Length; i++) 
		{
			items[i].gameObject.SetActive(false);
		}
	}

	void updateBoughtItem(ResourceKind resourceToDisplay)
	{
		configureBoughtItem (resourceToDisplay);
		ShowBoughtItem();
		StartCoroutine(SendItemShownWithDelay ());
	}

	void HideSecondItem()
	{
		if (!isDisplayed)					return;
		isDisplayed = false;
		// Also cancels a pending updateItems or delayed ItemShownEvent.
		StopAllCoroutines();
		var item = items[1].GetComponent<ScreenNavigationItem>();
		if(item != null)
		{
			item.Hide();
		}
	}

	void ShowBoughtItem ()
	{
		if (isDisplayed)					return;
		isDisplayed = true;
		var item = items[1].GetComponent<ScreenNavigationItem>();
		if(item != null)
		{
			item.Show();
		}
		SoundManager.instance.playEffect(SoundID.resourcePanelShow);
	}

	IEnumerator SendItemShownWithDelay ()
	{
		// Short delay before the icon position is reported to listeners.
		yield return new WaitForSeconds(0.2f);
		ItemShownEvent(items[1].GetComponent<ResourceIndicator>().icon.transform.position);
	}
}

/*
 * Makes exactly itemCount children of a container active and named item_0 to item_{n-1}, then
 * calls the handler with each index and transform. prepareItems runs first. Children that already
 * have a needed name are kept. A missing name goes to any unclaimed child, which is renamed. Only
 * when no child is free is the first child copied. Every child left unclaimed is deactivated.
 */
using System;
using UnityEngine;

public class FillListSupport
{
	private readonly Transform _container;
	private readonly int _itemCount;
	private readonly FillListItemHandler _itemHandler;
	
	public FillListSupport(Transform container, int itemCount, FillListItemHandler itemHandler)
	{
		_container = container;
		_itemCount = itemCount;
		_itemHandler = itemHandler;
	}
	
	public void fill()
	{
		// A missing container or handler logs an error and leaves the children untouched.
		if (_container == null)
		{
			Debug.LogError("_container == null");
			return;
		}
		if (_itemHandler == null)
		{
			Debug.LogError("_itemHandler == null");
			return;
		}
		
		prepareItems();
		fillItems();
	}
	
	
	private void prepareItems()
	{
		Transform[] readyItems = new Transform[_itemCount];
		for (int i = 0; i < _itemCount; ++i)
		{
			readyItems[i] = _container.FindChild("item_" + i);
		}
		
		for (int i = 0; i < _itemCount; ++i)
		{
			if (readyItems[i] == null)
			{
				string itemName = "item_" + i;
				// Example: children item_0, item_1 and row with itemCount 3 rename row to item_2.
				// With itemCount 1, item_1 and row are deactivated instead.
				Transform freeItem = findUnusedItem(readyItems);
				
				if (freeItem != null)
				{
					freeItem.gameObject.name = itemName;
				}
                else
                {
                    // New entries clone child 0, so the container needs at least one child
                    // whenever it must grow.
                    var prefab = _container.GetChild(0).gameObject;
                    GameObject item = UnityEngine.Object.Instantiate(prefab);
                    item.name = itemName;
                    item.transform.SetParent(_container, false);
                    freeItem = item.transform;
                }
				
				readyItems[i] = freeItem;
			}
		}
		
		for (int j = 0; j < _container.childCount; ++j)
		{
			Transform chil = _container.GetChild(j);
			chil.gameObject.SetActive(Array.IndexOf(readyItems, chil) >= 0);
		}
	}
	
	private void fillItems()
	{
		for (int i = 0; i < _itemCount; ++i)
		{
			// Looks each item up again by the name prepareItems gave it.
			Transform item = _container.FindChild("item_" + i);
			_itemHandler(i, item);
		}
	}
	
	private Transform findUnusedItem(Transform[] readyItems)
	{
		for (int i = 0; i < _container.childCount; ++i)
		{
			Transform tr = _container.GetChild(i);
			if (Array.IndexOf(readyItems, tr) < 0)
			{
				return tr;
			}
		}
		return null;
	}
}

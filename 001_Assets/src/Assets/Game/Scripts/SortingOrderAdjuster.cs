using System.Collections.Generic;
using UnityEngine;

// Draws the renderers under its object `value` orders above (or below) where they were made.
public class SortingOrderAdjuster : MonoBehaviour
{
	public int value;

	private readonly Dictionary<Renderer, int> _originalOrders = new Dictionary<Renderer, int>();
	private bool _startAdjustBlocked;

	private void Start()
	{
		if (!_startAdjustBlocked) Adjust();
	}

	public void blockStartAdjust()
	{
		_startAdjustBlocked = true;
	}

	public void Adjust()
	{
		Adjust(true, true);
	}

	public void Adjust(string layerName)
	{
		foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true)) renderer.sortingLayerName = layerName;
		Adjust();
	}

	// each renderer's order becomes the one it was made with plus value
	public void Adjust(bool includeInactive, bool includeSelf)
	{
		foreach (Renderer renderer in GetComponentsInChildren<Renderer>(includeInactive))
		{
			if (!includeSelf && renderer.gameObject == gameObject) continue;
			int original;
			if (!_originalOrders.TryGetValue(renderer, out original)) _originalOrders[renderer] = original = renderer.sortingOrder;
			renderer.sortingOrder = original + value;
		}
	}

	// draws this object above every renderer of the other one
	public void SetRendOnTop(GameObject other)
	{
		int top = 0;
		List<Renderer> own = new List<Renderer>(GetComponentsInChildren<Renderer>(true));
		foreach (Renderer renderer in other.GetComponentsInChildren<Renderer>(true))
		{
			if (!own.Contains(renderer) && renderer.sortingOrder > top) top = renderer.sortingOrder;
		}
		value = top + 1;
		Adjust();
	}
}

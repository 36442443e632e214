/*
 * Reads a RectTransform's width from its rect, and sets it by changing sizeDelta.x while keeping
 * sizeDelta.y.
 */
using UnityEngine;

public static class RectTransformUtils
{
	public static float GetWidth(this RectTransform transform)
	{
		return transform.rect.width;
	}

	public static void SetWidth(RectTransform transform, float width)
	{
		transform.sizeDelta = new Vector2(width, transform.sizeDelta.y);
	}
}

/*
 * Relays pointer-down and pointer-up events on this object to callbacks that other code assigns at
 * runtime; an event whose callback is unassigned is ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class BaseEventTrigger : MonoBehaviour, IPointerUpHandler, IEventSystemHandler, IPointerDownHandler
{
	public Action<PointerEventData> PointerUp
	{
		get;
		set;
	}

	public Action<PointerEventData> PointerDown
	{
		get;
		set;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (PointerUp != null)
		{
			PointerUp(null);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (PointerDown != null)
		{
			PointerDown(null);
		}
	}
}

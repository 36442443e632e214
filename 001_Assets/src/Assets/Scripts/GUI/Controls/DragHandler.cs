/*
 * Forwards drag events to delegate fields, passing the object under the pointer's current raycast.
 * Unity's event system calls OnBeginDrag, OnDrag and OnEndDrag directly, and Identify, inDrag and
 * outDrag offer a second route in which object dragging starts only when the pointer moves more
 * vertically than horizontally, with allowObjectDrag gating the drag and end calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour,
	IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler, IPointerDownHandler, IPointerUpHandler, IInitializePotentialDragHandler {
	
	public delegate void Drag(GameObject dragObject);
	public delegate void Ident();
	
	public Drag onDrag;
	public Drag startDrag;
	public Drag endDrag;
	public Drag click;
	public Drag unclick;
	public Ident onIdentify;

	public bool allowObjectDrag = false;

	public void Identify(BaseEventData data)
	{
		PointerEventData pData = data as PointerEventData;
		Debug.Log(pData);
		// For example a delta of (2, 5) starts an object drag, while (5, 2) leaves the gesture
		// alone.
		if (Mathf.Abs(pData.delta.y) > Mathf.Abs(pData.delta.x))
		{
			Debug.Log("realize item");
			onIdentify();
			OnBeginDrag(pData);
			allowObjectDrag = true;
		}
	}

	public void inDrag(BaseEventData data)
	{
		PointerEventData pData = data as PointerEventData;
		if(allowObjectDrag)OnDrag(pData);
	}

	public void outDrag(BaseEventData data)
	{
		PointerEventData pData = data as PointerEventData;
		if(allowObjectDrag)
		{
			OnEndDrag(pData);
			allowObjectDrag = false;
			// onIdentify is raised both when object dragging starts and when it ends.
			onIdentify();
		}
	}

	public void OnValueChanged(Vector2 vl)
	{
		Debug.Log("drag value changed");

		if(vl.x != 0)
		{
			Debug.Log("dynamics X");
		}
		else if(vl.y != 0)
        {
			Debug.Log("dynamics Y");
		}

	}

	public void OnDrag(PointerEventData eventData)
	{
		onDrag(eventData.pointerCurrentRaycast.gameObject);
	}
	
	public void OnBeginDrag(PointerEventData eventData)
	{
		startDrag(eventData.pointerCurrentRaycast.gameObject);
	}
	
	public void OnEndDrag(PointerEventData eventData)
	{
		endDrag(eventData.pointerCurrentRaycast.gameObject);
	}

	public void OnPointerDown(PointerEventData eventData)
	{

	}

	public void OnPointerUp (PointerEventData eventData)
	{
	}

	public void OnInitializePotentialDrag(PointerEventData eventData)
	{
	}
}

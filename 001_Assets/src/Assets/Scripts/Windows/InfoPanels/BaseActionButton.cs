/*
 * Base for press-and-click controls that work both on UI elements and on plain scene objects.
 * Awake picks the mode: with a CanvasRenderer on the object or a child, the EventSystem pointer
 * callbacks drive it. Without one, Update raycasts from the main camera each frame against a
 * trigger polygon collider that subclasses create through UpdateCollider. In both modes Update
 * accumulates press time and reports it every frame through OnPointerPress until release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class BaseActionButton:MonoBehaviour,IPointerDownHandler,IPointerUpHandler {
	float pressTime = 0f;
	public PolygonCollider2D currentCollider { get; private set; }
	public Vector2 startPointerPosition { get; private set; }
	public virtual bool needColliderOnStart { get; protected set; }
	public abstract bool ignoreScroll { get; }

	protected bool pressed { get; private set; }
	protected bool isColliderEventType { get; private set; }

	protected virtual void Awake()
	{
		// Collider mode is chosen only when no CanvasRenderer is found on this object or any
		// child.
		isColliderEventType = GetComponentsInChildren<CanvasRenderer>().Length<=0&&!(bool)GetComponent<CanvasRenderer>();
		if (isColliderEventType) {
			return;
		}
	}

	protected void UpdateCollider()
	{
		addPolyCollider ();
	}
	#region IPointerDownHandler implementation
	public void OnPointerDown (PointerEventData eventData)
	{
		if (!isColliderEventType) {
			startPointerPosition = Input.mousePosition;
			OnPointerDown ();
			pressed = true;
		} else {
			return;
			
		}
	}
	#endregion
	#region IPointerUpHandler implementation
	public void OnPointerUp (PointerEventData eventData)
	{
		if (!isColliderEventType) {
			pressed = false;
			// A release that ends a drag is not a click unless the subclass sets ignoreScroll.
			if(ignoreScroll||!eventData.dragging) {
				OnPointerClick ();
				
			}
			OnPointerUp (pressTime,Input.mousePosition);
			pressTime = 0;
		} else {
			return;
		}
	}
	#endregion
	
	void Update()
	{
		if(isColliderEventType)
		{
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast (ray.origin, ray.direction, 10000);
			// Only a hit whose collider is this button's own collider counts as pointing at the
			// button.
			if(hit&&hit.collider.Equals(currentCollider))
			{
				if((Input.GetMouseButtonDown(0)))
				{
					startPointerPosition = Input.mousePosition;
					OnPointerDown();
					pressed = true;
				}
				if(Input.GetMouseButtonUp(0)&&pressed)
				{
					pressed = false;
					// The release counts as a click only if the pointer moved no farther than
					// InfoPanelsManager.descriptionHoldDistance from where the press began.
					var dragging = Vector3.Distance(startPointerPosition,Input.mousePosition)>InfoPanelsManager.descriptionHoldDistance;
					if(!dragging)
					{
						OnPointerClick();
					}
					OnPointerUp (pressTime,Input.mousePosition);
					pressTime = 0;
				}
			}
			else
			{
				// Leaving the collider cancels the press silently, without OnPointerUp or a click.
				pressed = false;	
				pressTime = 0;
			}
		}
		if (pressed) {
			pressTime += Time.deltaTime;
			OnPointerPress (pressTime,Input.mousePosition);
		}
	}
	
	void addPolyCollider()
	{
		if (isColliderEventType) {
			if(currentCollider!=null)
				Destroy (currentCollider);
			// Any earlier collider is destroyed first, so the object keeps a single trigger
			// collider.
			currentCollider = gameObject.AddComponent<PolygonCollider2D> ();
			currentCollider.isTrigger = true;
		} else {
			return;
		}
	}

	protected abstract void OnPointerClick();
	protected virtual void OnPointerUp(float pressTime,Vector2 pointerPosition)
	{
	}
	protected virtual void OnPointerDown() {}
	protected abstract void OnPointerPress (float pressTime,Vector2 pointerPosition);
}

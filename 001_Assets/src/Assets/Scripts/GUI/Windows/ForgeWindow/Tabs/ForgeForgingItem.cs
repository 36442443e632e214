/*
 * The item's own pointer handlers, a button click, and a BaseEventTrigger found among its children
 * all forward presses and releases to the PointerDown and PointerUp actions, always with null
 * event data. The selected flag does nothing more than show or hide the selection object. OnSelect
 * is raised from a click, and only for an item that holds a scroll kind.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


// A scroll of the forging tab's list: shows the scroll kind, and tells when it is selected.
public class ForgeForgingItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	public Image icon;
	public GameObject selection;
	public GameObject emptyIcon;
	private bool mSelected;
	private ResourceKind mScrollKind = ResourceKind.None;

	private BaseEventTrigger baseEventTrigger;
	public Action<PointerEventData> PointerUp { get; set; }
	public Action<PointerEventData> PointerDown { get; set; }

	public event ForgeForgingItemEventHandler OnSelect;

	public bool selected {
		get { return mSelected; }
		set {
			mSelected = value;
			selection.SetActive(mSelected);
		}
	}

	public ResourceKind scrollKind {
		get { return mScrollKind; }
		set {
			mScrollKind = value;
			// With ResourceKind.None the empty placeholder is shown instead of the icon, and the
			// sprite is looked up only for a real kind, so None never reaches SpriteLoader.
			icon.gameObject.SetActive(mScrollKind != ResourceKind.None);
			emptyIcon.SetActive(mScrollKind == ResourceKind.None);
			if (mScrollKind != ResourceKind.None) {
				icon.sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKind, (int)mScrollKind);
			}
		}
	}

	public void AddActions(){
		// The actions' current values are added to the trigger, so PointerDown and PointerUp must
		// be set before this call; assigning them later does not reach the trigger.
		baseEventTrigger = GetComponentInChildren<BaseEventTrigger>();
		if (baseEventTrigger != null) {
			baseEventTrigger.PointerDown += PointerDown;
			baseEventTrigger.PointerUp += PointerUp;
		}
	}

	public void OnButtonClick () {
		if (PointerUp != null) {
			// A click is forwarded as a release too, with null data like the pointer handlers.
			PointerUp(null);
		}
		// An already selected item or an empty slot raises nothing; this method never sets
		// mSelected itself, so the item becomes selected only if OnSelect's handler sets it.
		if (!mSelected && mScrollKind != ResourceKind.None && OnSelect != null) {
			OnSelect(this);
		}
	}

	public void OnPointerDown(PointerEventData data){
		if (PointerDown != null) {
			PointerDown(null);
		}
	}

	public void OnPointerUp(PointerEventData data){
		if (PointerUp != null) {
			PointerUp(null);
		}
	}
}

/*
 * Shows one item slot in a forge screen. Assigning an item swaps the empty placeholder for the
 * item's icon and rarity background, and hooks its level-change events. Pointer presses go to the
 * PointerDown and PointerUp callbacks the caller supplies. A click on a filled slot that is not
 * selected raises OnSelect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class ForgeItem : MonoBehaviour,IPointerDownHandler, IPointerUpHandler {
	public Image back;
	public GameObject icon;
	public GameObject selection;
	public Sprite defaultBackground;
	public GameObject emptyIcon;
	private bool mSelected;
	private ItemProfile mItem;

	private BaseEventTrigger baseEventTrigger;
	public Action<PointerEventData> PointerUp { get; set; }
	public Action<PointerEventData> PointerDown { get; set; }

	public event ForgeItemEventHandler OnSelect;
	/// <summary>
	/// Setting this only shows or hides the selection highlight and does not raise OnSelect.
	/// </summary>
	public bool selected {
		get { return mSelected; }
		set {
			mSelected = value;
			selection.SetActive(mSelected);
		}
	}

	public ItemProfile item {
		get { return mItem; }
		set {
			// Unhook the previous item before replacing it, so that item no longer calls back into
			// this slot.
			if (mItem!=null) {
				mItem.OnLevelChange -= OnItemLevelChange;
			}
			mItem = value;
			icon.SetActive(mItem != null);
			emptyIcon.SetActive(mItem == null);
			if (mItem != null) {
				mItem.OnLevelChange += OnItemLevelChange;
				back.sprite = SpriteLoader.instance.getSprite( SpriteType.heroItemBack,mItem.info.rarity);
				icon.GetComponent<Image>().sprite = SpriteLoader.instance.getSprite( SpriteType.heroItemIcon,mItem.info.id);
				Profile.instance.GetItemById(mItem.instanceId, false).OnLevelChange += OnLevelChange;

			} else {
				back.sprite = defaultBackground;

			}
			back.color = Color.white;
		}
	}
	private void OnDestroy(){
		if (mItem!=null) {
			Profile.instance.GetItemById(mItem.instanceId, false).OnLevelChange -= OnLevelChange;
		}
		mItem=null;
	}
	private void OnItemLevelChange(ItemProfile item){

	}
	/// <summary>
	/// Call this after PointerDown and PointerUp are assigned, because += copies their current
	/// delegate values into the child trigger. A later reassignment is not seen there.
	/// </summary>
	public void AddActions(){
		baseEventTrigger = GetComponentInChildren<BaseEventTrigger>();
		if (baseEventTrigger != null) {
			baseEventTrigger.PointerDown += PointerDown;
			baseEventTrigger.PointerUp += PointerUp;
		}
	}
	private void OnLevelChange(ItemProfile item=null){
		
	}
	/// <summary>
	/// A click always invokes PointerUp with null data. OnSelect fires only when the slot holds an
	/// item and is not already selected.
	/// </summary>
	public void OnButtonClick () {
		if (PointerUp != null) {
			PointerUp(null);
		}
		if (!mSelected && mItem!=null) {
			if (OnSelect != null) {
				OnSelect(this);
			}
		}


	}
	/// <summary>
	/// The pointer event data is not passed on, so callbacks receive null.
	/// </summary>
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

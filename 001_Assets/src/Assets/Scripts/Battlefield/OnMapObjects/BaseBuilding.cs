/*
 * Turns presses, drags and clicks on a map building into a selection for its map. Start adds
 * begin-drag and end-drag entries to a child EventTrigger so that clicks made while dragging are
 * dropped. It then passes id and MapParent to a sibling BaseSelectableBuilding, if there is one.
 * Subclasses implement OnHandleClick and raise OnSelect through OnBuildingsSelected, and BaseMap
 * subscribes to that event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class BaseBuilding : MonoBehaviour
{
	[SerializeField]
	public int id = 0;
	public GameObject ruined;
	public GameObject ruinedGlow;
	public GameObject normal;
	public GameObject normalGlow;

	public event BuildingEventHandler OnSelect;

	protected bool pressed = false;
	protected bool isDrag = false;
	protected bool isNormal = false;

	public BaseMap MapParent { get; set; }
	public BaseSelectableBuilding concreteBuilding { get; private set; }

	/// <summary>
	/// Monobehavior method
	/// </summary>
	public virtual void Awake()
    {
		if (Profile.instance.GameType == BattlefieldType.Raid) {
			// Raid ids keep their position within a block of 20 and are rebased onto the current
			// raid map, e.g. id 47 with currentRaidMap 100 becomes 107.
			int localId = id % 20;
			id = Profile.instance.currentRaidMap + localId;
		}
    }

	public virtual void Start()
	{
		// Throws if there is no EventTrigger on this object or its children.
		EventTrigger eventTrigger = transform.GetComponentInChildren<EventTrigger>();
		EventTrigger.Entry dragStart = new EventTrigger.Entry();
		dragStart.eventID = EventTriggerType.BeginDrag;
		dragStart.callback.AddListener(OnDragStartEvent);
		EventTrigger.Entry dragEnd = new EventTrigger.Entry();
		dragEnd.callback.AddListener(OnDrafEndEvent);
		dragEnd.eventID = EventTriggerType.EndDrag;
		eventTrigger.triggers.Add(dragStart);
		eventTrigger.triggers.Add(dragEnd);

		// Without a BaseSelectableBuilding, id and map are not passed on, and BaseMap logs an
		// error when this building is selected.
		concreteBuilding = GetComponent<BaseSelectableBuilding>();

		if (concreteBuilding == null)
		{
			return;
		}

		concreteBuilding.id = id;
		concreteBuilding.parent = MapParent;
	}

	protected virtual void UpdateSelection()
	{
	}

	public void OnButtonDown()
	{
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}
		pressed = true;
		UpdateSelection();
	}

	public void OnButtonUp()
	{
		if (InfoPanelsManager.instance.IsInfoPanel)
		{
			return;
		}
		SoundManager.instance.playEffect(SoundID.clickMenu);
		pressed = false;
		UpdateSelection();
	}

	/// <summary>
	/// Building's OnClick UnityEvent
	/// </summary>
	public void OnButtonClick()
	{
		if (ScrollWindow.instance != null || InfoPanelsManager.instance.IsInfoPanel ||
		    !App.instance.windowManager.canPushScene)
		{
			return;
		}

		if (!isDrag) {
			OnHandleClick();
		}
	}
	
	protected abstract void OnHandleClick();
	
	protected void OnBuildingsSelected()
	{
		if (OnSelect != null)
		{
			OnSelect(this);
		}
	}
	
	public void OnDragStartEvent(BaseEventData data)
	{
		isDrag = true;
	}

	public void OnDrafEndEvent(BaseEventData data)
	{
		isDrag = false;
	}
}

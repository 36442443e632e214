/*
 * Shows a unit's small icon and hooks pointer down and up through an EventTrigger, which it adds
 * if none exists. Holding for InfoPanelsManager.descriptionHoldTime opens a UnitInfoPanel once per
 * press. On release, the press length picks OnLongTimeClick or OnShortTimeClick, which subclasses
 * override.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UnitWidget : MonoBehaviour
{

    public Transform container;
    const string UnitWarriorIconsPathPattern = "Game/UI/Icons/{0}/{1}_icon_{2}_{3}";
    const string UnitIconsPathPattern = "Game/UI/Icons/{0}/{1}_icon_{2}";
    /// <summary>
    /// Measured in seconds. A release after more than one second counts as long; exactly one second
    /// or less counts as short.
    /// </summary>
    const float LongTapThreshold = 1F;
    public Image UnitIcon;
    private float _pointerDownTime;
    public UnitProfile unitProfile { get; private set; }

    private bool pressed;
    private bool hold;

    public int TrainingCost
    {
        get
        {
            return (int)unitProfile._data.TrainingPrice;
        }
    }

    /// <summary>
    /// Each call adds new trigger entries, so a second Init on the same object makes every pointer
    /// event run its handler twice.
    /// </summary>
    public virtual void Init(UnitProfile unitProfile)
    {
        SetUnitProfile(unitProfile);
        UnitIcon.sprite = SpriteLoader.instance.getSprite(SpriteType.unitIconSmall, this.unitProfile.getIconId());
        SubscribeToEvents();
    }

    protected void SetUnitProfile(UnitProfile unitProfile)
    {
        this.unitProfile = unitProfile;
    }

    private void SubscribeToEvents()
    {
        SubscribeToEvent(gameObject, EventTriggerType.PointerDown, OnPointerDown);
        SubscribeToEvent(gameObject, EventTriggerType.PointerUp, OnPointerUp);
    }

    protected void SubscribeToEvent(GameObject obj, EventTriggerType eventType, Action<BaseEventData> callback)
    {
        EventTrigger eventComponent = obj.GetComponent<EventTrigger>();
        if (eventComponent == null)
        {
            eventComponent = obj.AddComponent<EventTrigger>();
        }
        // Entries are appended, so triggers already on the object stay in place.
        eventComponent.triggers.Add(CreateEventEntry(eventType, callback));

    }

    protected void OnPointerUp(BaseEventData obj)
    {
        if (Time.time - _pointerDownTime > LongTapThreshold)
        {
            OnLongTimeClick();
        }
        else
        {
            OnShortTimeClick();
        }
        pressed = false;
    }

    protected void OnPointerDown(BaseEventData obj)
    {
        _pointerDownTime = Time.time;
        pressed = true;
        hold = false;
    }

    void Update()
    {
        // hold stops the panel from reopening every frame while the same press continues. It is
        // reset on the next pointer down.
        if (pressed && !hold)
        {
            float time = Time.time;
            if ((time - _pointerDownTime) >= InfoPanelsManager.descriptionHoldTime)
            {
                hold = true;
                // If no profile is set yet, the hold is still used up but no panel opens.
                if (this.unitProfile != null)
                {
                    InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("UnitInfoPanel", container, false, true);
                    infoPanel.GetComponent<UnitInfoPanel>().unit = this.unitProfile;
                   
                }
            }
        }
    }

    private EventTrigger.Entry CreateEventEntry(EventTriggerType eventType, Action<BaseEventData> callback)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = eventType;
        entry.callback.AddListener(new UnityEngine.Events.UnityAction<BaseEventData>((eventData) => callback.Invoke(eventData)));
        return entry;
    }

    protected virtual void OnShortTimeClick()
    { }

    protected virtual void OnLongTimeClick()
    { }
}

/*
 * Base for buttons that tell a tap from a press-and-hold. A short press fires OnClick, while
 * holding long enough without moving far calls OnTimeToShowInfo in the subclass and sets
 * isInfoActive. While the info is shown, the parent ScrollRect is disabled so the finger doesn't
 * scroll it. The next pointer down re-enables it, and pointer up clears the flag and releases the
 * raycast block.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public abstract class ContextInfoButton : BaseActionButton
{
    public Action<PointerEventData> PointerUp { get; set; }
    public Action<PointerEventData> PointerDown { get; set; }

    public ActionButtonEvent OnClickTimeOut;
    public ActionButtonEvent OnClick;
    public bool isInfoActive { get; private set; }
    private ScrollRect scrollParent;

    protected abstract void OnTimeToShowInfo();

    protected sealed override void OnPointerClick()
    {
        if (!isInfoActive)
        {
            if (OnClick != null)
                OnClick(this);
        }
        else
        {
            isInfoActive = false;
        }
    }


    protected sealed override void OnPointerUp(float pressTime, Vector2 pointerPosition)
    {
        base.OnPointerUp(pressTime, pointerPosition);
        isInfoActive = false;
        RaycastManager.instance.isBlockRaycast = false;
        if (PointerUp != null)
        {
            // Listeners get null rather than the pointer event data.
            PointerUp(null);
        }
    }
    protected sealed override void OnPointerDown()
    {
        RaycastManager.instance.isBlockRaycast = true;
        if (PointerDown != null)
        {
            PointerDown(null);
        }
        if (scrollParent)
        {
            scrollParent.enabled = true;    
        }
    }
    protected sealed override void OnPointerPress(float time, Vector2 currentPointerPosition)
    {
        if (!scrollParent)
        {
            // The parent ScrollRect is looked up on the first press and cached; it stays null if
            // there is none.
            scrollParent = GetComponentInParent<ScrollRect>();
        }
        // The isInfoActive check makes OnTimeToShowInfo fire once per hold, even though this
        // method runs on every press update.
        if (time >= InfoPanelsManager.descriptionHoldTime&&Vector3.Distance(startPointerPosition, currentPointerPosition)<InfoPanelsManager.descriptionHoldDistance&&!isInfoActive)
        {
            OnTimeToShowInfo();
            isInfoActive = true;
            if (scrollParent)
            {
                scrollParent.enabled = false;
            }
        }
    }
}

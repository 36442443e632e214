/*
 * Extends ScrollRect so other components can subscribe to pointer down, pointer up, drag start and
 * drag end as parameterless events. The pointer and begin-drag events fire only while the
 * component is enabled, but EndDrag fires regardless.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BaseScrollRect : ScrollRect, IPointerUpHandler, IPointerDownHandler {

    //Extends default ScrollRect component and adds events for pointer up/down and drag
    //=============================================================
    //Events
    public event BaseScrollRectEventHandler PointerUp;
    public event BaseScrollRectEventHandler PointerDown;
    public event BaseScrollRectEventHandler EndDrag;
    public event BaseScrollRectEventHandler BeginDrag;
    //=============================================================
    #region IPointerUpHandler contracts
    //Используется для проверки того, закончил ли игрок скролить вьюху
    //=============================================================
    //Event implementation
    public void OnPointerUp(PointerEventData eventData)
    {
        if (PointerUp != null && enabled)
        {
            PointerUp();
        }
    }
    #endregion
    #region IPointerDownHandler contracts
    public void OnPointerDown(PointerEventData eventData)
    {
        if (PointerDown != null && enabled)
        {
            PointerDown();
        }
    }
    #endregion

    public override void OnEndDrag(PointerEventData eventData)
    {
        // The base handler runs first, so the scroll rect finishes its own drag handling before
        // subscribers react.
        base.OnEndDrag(eventData);
        // Unlike the other events there is no enabled check here, so a drag that ends after the
        // component is disabled still notifies subscribers.
        if (EndDrag != null)
        {
            EndDrag();
        }
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);
        if (BeginDrag != null && enabled)
        {
            BeginDrag();
        }
    }

    /// <summary>
    /// Parameterless, so handlers learn only that the event happened, not where the pointer was.
    /// </summary>
    public delegate void BaseScrollRectEventHandler();
}

/*
 * Slides a UI item along one axis between a show position and a hide position, using a HOTween
 * tween on a private factor where 0 is fully shown and 1 fully hidden. Start turns the inspector's
 * hidePos from an offset into an absolute coordinate, optionally starts hidden, and subscribes to
 * rescale notifications that recompute both positions. Show activates the object before tweening
 * in, and Hide tweens out and deactivates at the end. Any PivotTargeting on this object or a
 * parent is enabled only while the item is hidden.
 */
using UnityEngine;
using Holoville.HOTween;

public class ScreenNavigationItem : MonoBehaviour {
    
    #region Serialized Variables

    public ScreenNavigationItemHideDirection hideDir;

    public float hidePos;

    public bool hideOnStart;

    public float hideDelay;

    public float showDelay;
    
    public EaseType hideEase = EaseType.EaseOutCubic;
    public EaseType showEase = EaseType.EaseOutCubic;

    #endregion
    
    #region TweenFactor class

    /// <summary>
    /// Wraps the tweened number in an object so HOTween can animate its "value" field by name.
    /// </summary>
    class TweenFactor { public float value; };

    #endregion

    #region Private

    float showPos;

    Tweener showTween = null;

    bool shown = true;

    TweenFactor factor = new TweenFactor();

    #endregion

    #region MonoBehaviour

    void Start ()
    {
        SetPositions();
        
        if(hideOnStart)
        {
            shown = false;
            factor.value = 1;

            switch(hideDir)
            {
                case ScreenNavigationItemHideDirection.Up:
                case ScreenNavigationItemHideDirection.Down:
                    transform.localPosition = new Vector3(transform.localPosition.x, hidePos, transform.localPosition.z);
                    break;
                case ScreenNavigationItemHideDirection.Right:
                case ScreenNavigationItemHideDirection.Left:
                    transform.localPosition = new Vector3(hidePos, transform.localPosition.y, transform.localPosition.z);
                    break;
            }
        }
        
        UpdateVisible(!hideOnStart);

		if(RescaleTracer.instance)
			RescaleTracer.instance.OnScaleChange += UpdatePositions;
    }

    void SetPositions()
    {
        switch(hideDir)
        {
            case ScreenNavigationItemHideDirection.Up:
            case ScreenNavigationItemHideDirection.Down:
                showPos = transform.localPosition.y;
                break;
            case ScreenNavigationItemHideDirection.Right:
            case ScreenNavigationItemHideDirection.Left:
                showPos = transform.localPosition.x;
                break;
        }

        // Converts the offset to an absolute coordinate on the moving axis; for example, offset
        // 200 with y 50 gives showPos 50 and hidePos 250. Up and Down share the Y axis and Left
        // and Right share the X axis, so the direction lies in the offset's sign.
        hidePos += showPos;
    }

    void UpdatePositions()
    {
        // Turns hidePos back into an offset first, then reads the current position as the new
        // showPos, whatever state the item is in when the scale changes.
        hidePos -= showPos;

        SetPositions();
    }

    void OnDestroy()
    {
        if (showTween != null)
        {
            HOTween.Kill(showTween);
            showTween = null; 
        }

		if(RescaleTracer.instance)
			RescaleTracer.instance.OnScaleChange -= UpdatePositions;
    }

    #endregion

    #region Common Methods

    public void Show()
    {
        if (shown)
            return;

        shown = true;

        // Activates the object first so the tween moves a visible item; any running tween is
        // killed so only one drives factor.
        UpdateVisible(true);

        if (showTween != null)
            HOTween.Kill(showTween);

        var parms = new TweenParms();
            parms.Prop("value", 0f, false);
            parms.Ease(showEase);
            parms.Delay(showDelay);

        parms.OnUpdate(ShowUpdate);
        parms.OnComplete(ShowComplete);

        showTween = HOTween.To(factor, 0.5f, parms);
    }

    public void Hide()
    {
        if (!shown)
            return;

        shown = false;

        if (showTween != null)
            HOTween.Kill(showTween);

        var parms = new TweenParms();
            parms.Prop("value", 1f, false);
            parms.Ease(hideEase);
            parms.Delay(hideDelay);

        parms.OnUpdate(ShowUpdate);
        parms.OnComplete(HideComplete);
        
        showTween = HOTween.To(factor, 0.5f, parms);
    }

    #endregion

    #region Common Methods

    void ShowUpdate()
    {
        var pos = transform.localPosition;
        
        switch(hideDir)
        {
            case ScreenNavigationItemHideDirection.Up:
            case ScreenNavigationItemHideDirection.Down:
                // Mixes linearly between the two positions; for example, showPos 50, hidePos 250
                // and factor 0.5 give 150.
                pos = new Vector3(pos.x, showPos + (hidePos - showPos) * factor.value, pos.z);
                break;
            case ScreenNavigationItemHideDirection.Right:
            case ScreenNavigationItemHideDirection.Left:
                pos = new Vector3(showPos + (hidePos - showPos) * factor.value, pos.y, pos.z);
                break;
        }

        transform.localPosition = pos;
    }

    void ShowComplete()
    {
        showTween = null;

        UpdateVisible(true);
    }

    void HideComplete()
    {
        showTween = null;

        UpdateVisible(false);
    }

    #endregion

    #region Private

    private void UpdateVisible(bool isVisible)
    {
        gameObject.SetActive(isVisible);

        var pivotTargeting = GetComponentInParent<PivotTargeting>();

        if (pivotTargeting)
            pivotTargeting.enabled = !isVisible;
    }

    #endregion
}

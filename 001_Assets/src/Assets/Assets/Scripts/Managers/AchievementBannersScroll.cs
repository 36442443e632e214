/*
 * Snaps a horizontal banner scroll to whole pages and reports its progress through events. The
 * drag callbacks record the page at drag start and block snapping. While snapping is allowed, each
 * Update works out the current page from horizontalNormalizedPosition and, once the release
 * momentum has dropped, tweens the scroll to the nearest page. The tween callbacks relay start,
 * progress and completion, and an overscroll past either end fires a one-shot instant-complete
 * event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Holoville.HOTween;

public class AchieveBannersScroll : BaseScrollRect
{
    [HideInInspector]
    public int pages;

    public int lastPage { get; private set; }
    public int targetPage { get; private set; }
    /// <summary>
    /// Mathf.Sign returns 1 for zero, so equal pages give -1; lastPage 3 with targetPage 2 gives
    /// -1, and lastPage 2 with targetPage 3 gives 1.
    /// </summary>
    public scrollDirection direction { get { return (scrollDirection)(int)(-Mathf.Sign(lastPage - targetPage)); } }
    
    Tweener arrangeTween;
    public scrollDirection arrangeDirection { get; private set; }
    bool canArrange = true;

    public BannerScrollEvent OnStartScroll;
    public BannerScrollEvent OnUpdateScroll;
    public BannerScrollEvent OnRealeseScroll;
    public BannerScrollEvent OnFreeStart;
    public BannerScrollEvent OnFreeUpdateScroll;
    public BannerScrollEvent OnScrollComplete;
    public BannerScrollEvent OnScrollInstantComplete;

    public override void OnBeginDrag(PointerEventData eventData)
    {
        base.OnBeginDrag(eventData);

        // Rounding to three decimals strips float jitter; with pages = 5 a position of 0.5 maps to
        // page 0.5 * 4 + 1 = 3, counted from 1.
        float pageF = Mathf.Round(horizontalNormalizedPosition * 1000) / 1000;        
        pageF = Mathf.Min(Mathf.Max(pageF, 0), 1);

        lastPage = (int)Mathf.Round(pageF * (pages - 1) + 1);

        if (OnStartScroll != null)
        {
            OnStartScroll();
        }

        // Snapping stays off until OnEndDrag, and a running snap tween is killed so it cannot pull
        // against the finger.
        canArrange = false;
        if (arrangeTween != null)
        {
            HOTween.Kill(arrangeTween);
            arrangeTween = null;
        }
        isNowDragged = true;
        // Re-arms InstantArrange so the next overscroll after this drag fires
        // OnScrollInstantComplete again.
        isInstantAranged = false;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        if (OnUpdateScroll != null)
        {
            OnUpdateScroll();
        }
    }

    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);

        canArrange = true;

        if (OnRealeseScroll != null)
        {
            OnRealeseScroll();
        }
        isNowDragged = false;
    }

    void Update()
    {
        float pageF = Mathf.Round(horizontalNormalizedPosition * 1000) / 1000;        
        float unclampPage = pageF;
        pageF = Mathf.Min(Mathf.Max(pageF, 0), 1);
        targetPage = (int)Mathf.Round(pageF * (pages - 1) + 1);

        if (canArrange)
        {
            // Example: pages = 5 at position 0.56 gives page round(3.24) = 3 and target 2 / 4 =
            // 0.5, so a one-second EaseOutCubic tween moves back to 0.5 with arrangeDirection -1.
            if (Mathf.Abs(velocity.x) < 200 && arrangeTween == null)
            {
                int pig = (int)Mathf.Round(pageF * (pages - 1) + 1);
                float targetF = 0;
                if (pages > 1)
                {
                    targetF = 1.0f / (pages - 1) * (pig - 1);
                }
                if (Mathf.Round(targetF * 1000) / 1000 != pageF)
                {
                    arrangeDirection = (scrollDirection)(int)(-Mathf.Sign(pageF - targetF));

                    TweenParms parms = new TweenParms();
                    parms.Prop("horizontalNormalizedPosition", targetF);
                    parms.Ease(EaseType.EaseOutCubic);
                    parms.OnStart(ArrangeTweenStart);
                    parms.OnUpdate(ArrangeTweenInProgress);
                    parms.OnComplete(ArrangeTweenComplete);

                    arrangeTween = HOTween.To(this, 1.0f, parms);
                }
            }
        }

        if (!isNowDragged)
        {
            // The unclamped value leaves 0..1 only while the content is pulled past the first or
            // last page.
            if (unclampPage > 1 || unclampPage < 0)
            {
                InstantArrange();
            }
        }

        oldPosition = pageF;
    }

    void InstantArrange()
    {
        if (!isInstantAranged)
        {
            if (OnScrollInstantComplete != null)
            {
                OnScrollInstantComplete();
            }

            isInstantAranged = true;
        }
    }

    bool isNowDragged = false;
    bool isInstantAranged = false;

    float oldPosition;

    void ArrangeTweenStart()
    {
        if (OnFreeStart != null)
        {
            OnFreeStart();
        }
    }

    void ArrangeTweenInProgress()
    {
        if (OnFreeUpdateScroll != null)
        {
            OnFreeUpdateScroll();
        }
    }

    void ArrangeTweenComplete()
    {
        // Clearing the tween lets Update schedule a new snap on a later frame.
        arrangeTween = null;
        arrangeDirection = scrollDirection.none;

        if (OnScrollComplete != null)
        {
            OnScrollComplete();
        }
    }
}

/*
 * Snaps a horizontal scroll view to a page after the user lets go. OnPointerUp and
 * CheckScrollPhase both start a delayed routine that asks the GetNeededPage callback for a target
 * page. That routine then drives scroll.velocity toward the page every frame. OnPointerDown stops
 * all routines and clears the sampled speeds. Setup must run first, since the routines read scroll
 * and GetNeededPage.
 */
using UnityEngine;
using System.Collections;

public class ScrollWindowPageHandler : MonoBehaviour
{
    [HideInInspector]
    public BaseScrollRect scroll;

    public System.Func<ScrollWindowPage> GetNeededPage { get; set; }

    private readonly float snapSpeed = 4f;
    private readonly float minDistance = 0f;
    private readonly float waitMomentum = 0.5f;
    private readonly float maxAllowSpeed = 500f;

    private float prevSpeed;
    private float curSpeed;
    IEnumerator dragCoroutine;

    public void OnPointerUp()
    {
        StopAllCoroutines();
        StartCoroutine(WaitRoutine());
    }

    public void OnPointerDown()
    {
        StopAllCoroutines();

        dragCoroutine = null;

        ResetSpeedValues();
    }

    public void Setup(BaseScrollRect scroll, System.Func<ScrollWindowPage> neededMethod)
    {
        dragCoroutine = null;
        this.scroll = scroll;
        // Uses += so repeated Setup calls chain callbacks, and invoking the delegate returns the
        // last one's result.
        GetNeededPage += neededMethod;
    }

    public void CheckScrollPhase(bool isDragging)
    {
        if(!isDragging)
        {
            // A non-null dragCoroutine means a snap is already set, so speed sampling is skipped.
            if(dragCoroutine == null)
            {
                // First call: prevSpeed is 0, so curSpeed stays 0 and prevSpeed takes the speed,
                // say 300; next call curSpeed becomes, say, 250.
                if(prevSpeed != 0)
                    curSpeed = Mathf.Abs(scroll.velocity.x);

                if(prevSpeed == 0f)
                    prevSpeed = Mathf.Abs(scroll.velocity.x);

                // Speed falling between two samples (300 to 250) schedules the snap, then the else
                // branch below clears both samples.
                if(prevSpeed > curSpeed)
                {
                    if(curSpeed != 0)
                    {
                        ScrollWindowPage neededPage = GetNeededPage();

                        dragCoroutine = MovingToNearestPage(neededPage);

                        StartCoroutine(WaitRoutine());
                    }
                }

                if(curSpeed > prevSpeed)
                {
                    ResetSpeedValues();
                }
                else
                {
                    if(prevSpeed != 0f && curSpeed != 0f)
                    {
                        ResetSpeedValues();
                    }
                }
            }
        }
    }

    private IEnumerator MovingToNearestPage(ScrollWindowPage neededPage)
    {
        // Loops until the page's x is within one unit of the negated content x plus half a page
        // width. For a page at 400, 200 wide, content settles at -500.
        while(Mathf.Abs(((scroll.content.localPosition.x + neededPage.TransformComponent.GetWidth() / 2) * -1) - neededPage.TransformComponent.localPosition.x) > 1)
        {
            float pageWidth = neededPage.TransformComponent.GetWidth();
            Vector3 localPos = neededPage.TransformComponent.localPosition;
            
            float contentLocalPos = scroll.content.localPosition.x + pageWidth / 2;
            float contentNormalizePos = contentLocalPos * -1;
            
            float distanceToPage = contentNormalizePos - localPos.x;
            float distanceAbs = Mathf.Abs(distanceToPage);

            if(distanceToPage > minDistance)
            {
                // Speed is proportional to distance: 50 units gives 200, and 200 units gives 800,
                // which is clamped to 500.
                scroll.velocity = new Vector2(snapSpeed * distanceAbs, 0f);

                if(scroll.velocity.x > maxAllowSpeed)
                {
                    scroll.velocity = new Vector2(maxAllowSpeed, 0f);
                }
            }
            else if(distanceToPage < -minDistance)
            {
                scroll.velocity = new Vector2(-(snapSpeed * distanceAbs), 0f);

                if(scroll.velocity.x < -maxAllowSpeed)
                {
                    scroll.velocity = new Vector2(-maxAllowSpeed, 0f);
                }
            }
            else
            {
                Vector3 newPos = scroll.content.localPosition;
                newPos.x = neededPage.TransformComponent.localPosition.x * -1 - pageWidth / 2;

                scroll.content.localPosition = newPos;
                scroll.velocity = Vector2.zero;

                ResetSpeedValues();
            }

            yield return null;
        }
    }

    private IEnumerator WaitRoutine()
    {
        // Waits out momentum before choosing the page.
        yield return new WaitForSeconds(waitMomentum);

        ScrollWindowPage neededPage = GetNeededPage();

        dragCoroutine = MovingToNearestPage(neededPage);

        StartCoroutine(dragCoroutine);
    }

    private void ResetSpeedValues()
    {
        // Zeroing both makes the next CheckScrollPhase call take a fresh first sample.
        prevSpeed = 0f;
        curSpeed = 0f;
    }   
}

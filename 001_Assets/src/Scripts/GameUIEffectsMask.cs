/*
 * Slides this object between its starting local position and the parent's origin with HOTween.
 * Open and Close are ignored when the mask is already in that state. Each one kills any running
 * tween before starting a 1.2-second cubic ease.
 */
using Holoville.HOTween;
using UnityEngine;

public class GameUIEffectsMask : MonoBehaviour
{
    private Vector3 openPos;
    private Vector3 closePos;

    private Tweener openTween;
    /// <summary>
    /// Starts true, so the first call that moves the mask is a Close.
    /// </summary>
    private bool opened = true;

    void Start()
    {
        openPos = transform.localPosition;
        closePos = Vector3.zero;
    }

    public void Open()
    {
        if (opened)
            return;
        opened = true;

        if (openTween != null)
        {
            HOTween.Kill(openTween);
        }

        TweenParms tweenParams = new TweenParms();
        tweenParams.Prop("localPosition", openPos);
        tweenParams.Ease(EaseType.EaseInOutCubic);
        // Runs regardless of Time.timeScale, so the slide still plays while GameUI has paused time
        // at 0.
        tweenParams.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        tweenParams.OnComplete(OpenComplete);
        openTween = HOTween.To(transform, 1.2f, tweenParams);
    }

    public void Close()
    {
        if (!opened) 
            return;
        opened = false;

        if (openTween != null)
        {
            HOTween.Kill(openTween);
        }

        TweenParms tweenParams = new TweenParms();
        tweenParams.Prop("localPosition", closePos);
        tweenParams.Ease(EaseType.EaseInOutCubic);
        tweenParams.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        tweenParams.OnComplete(CloseComplete);
        openTween = HOTween.To(transform, 1.2f, tweenParams);
    }

    private void OpenComplete()
    {
        openTween = null;
    }

    private void CloseComplete()
    {
        openTween = null;
    }
}

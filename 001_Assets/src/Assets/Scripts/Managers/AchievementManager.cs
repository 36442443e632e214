/*
 * An info button that does not ignore scrolling and, once its hold time elapses, raises
 * OnClickTimeOut with itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchieveInfoItem : ContextInfoButton
{
    public override bool ignoreScroll
    {
        get
        {
            return false;
        }
    }
    protected override void OnTimeToShowInfo()
    {
        if (OnClickTimeOut != null)
        {
            OnClickTimeOut(this);
        }
    }
}

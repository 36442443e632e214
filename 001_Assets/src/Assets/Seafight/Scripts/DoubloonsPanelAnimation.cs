/*
 * Relays the FallOutComplete and FallInComplete calls to subscribers as events. Each call does
 * nothing when nobody has subscribed.
 */
using UnityEngine;

public class DoubloonsPanelAnimation : MonoBehaviour 
{

    public event DoubloonsPanelAnimationEventHandler OnFallOutComplete;
    public event DoubloonsPanelAnimationEventHandler OnFallInComplete;

	public void FallOutComplete()
	{
        if (OnFallOutComplete != null)
        {
            OnFallOutComplete();
        }
	}

	public void FallInComplete()
	{
        if (OnFallInComplete != null)
        {
            OnFallInComplete();
        }
	}

}

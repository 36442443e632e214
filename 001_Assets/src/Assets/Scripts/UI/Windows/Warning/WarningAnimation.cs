/*
 * Relays ShowComplete calls to OnShowComplete listeners, if any are subscribed.
 */
using UnityEngine;

public class WarningAnimation : MonoBehaviour {

	public event WarningAnimationEventHandler OnShowComplete;

    public void ShowComplete()
    {
		if(OnShowComplete != null){
			OnShowComplete();
		}
    }
}

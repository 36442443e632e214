/*
 * Forwards the wakeup animation's end to listeners via OnWakeupComplete.
 */
using UnityEngine;

public class TutorialPathPigAnimation : MonoBehaviour {

	public delegate void EventHandler();

	public event EventHandler OnWakeupComplete;

	public void WakeupComplete() {
		if (OnWakeupComplete != null) OnWakeupComplete();
	}

}

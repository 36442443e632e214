/*
 * Records fade progress. FadeInComplete and FadeOutComplete set flags that the read-only
 * properties expose, and the fade-out also raises OnFadeOutComplete. LoadingWindow polls the flags
 * and subscribes to the event. Neither flag is ever cleared.
 */
using UnityEngine;

public class FadeAnimation : MonoBehaviour
{
	public delegate void EventHandler();  
	public event EventHandler OnFadeOutComplete;

	private bool _isFadeOutComplete = false;
	public bool isFadeOutComplete { get { return _isFadeOutComplete; } private set { } }

	private bool _isFadeInComplete = false;
	public bool isFadeInComplete { get { return _isFadeInComplete; } private set { } }

	private void FadeInComplete()
	{
		_isFadeInComplete = true;
	}

	private void FadeOutComplete()
	{
		_isFadeOutComplete = true;

		if(OnFadeOutComplete != null) OnFadeOutComplete();
	}
}

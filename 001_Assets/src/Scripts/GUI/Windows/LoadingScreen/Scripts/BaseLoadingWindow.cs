/*
 * Base for loading screens. Subclasses override the state queries, which all report false here,
 * and call the protected Fire methods to raise the fade-out events with themselves as the sender;
 * each Fire method does nothing when there is no subscriber.
 */
using UnityEngine;

public class BaseLoadingWindow : MonoBehaviour
{
	public delegate void EventHandler(BaseLoadingWindow loadingWindow);
	public event EventHandler OnFadeOutStart;
	public event EventHandler OnFadeOutComplete;

	public string windowLoadingName;
	public bool canReleaseAnim;

	protected void FireOnFadeOutStart()
	{
		if(OnFadeOutStart != null) OnFadeOutStart(this);
	}
	
	protected void FireOnFadeOutComplete()
	{
		if(OnFadeOutComplete != null) OnFadeOutComplete(this);
	}

	public virtual bool IsFadeInComplete()
	{
		return false;
	}
	
	public virtual bool IsFadeOutComplete()
	{
		return false;
	}
	
	public virtual bool CanLoadScene()
	{
		return false;
	}
	
	public virtual void CloseFadeAnimation()
	{
		
	}
}

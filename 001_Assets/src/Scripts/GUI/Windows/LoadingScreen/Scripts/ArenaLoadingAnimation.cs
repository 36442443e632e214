/*
 * Relays three animation milestones as parameterless events, and each public method raises its
 * event only when it has a subscriber; ArenaLoadingWindow subscribes to all three.
 */
using UnityEngine;

public class ArenaLoadingAnimation : MonoBehaviour 
{
	public delegate void EventHandler();
	public event EventHandler OnShowStart;
	public event EventHandler OnShowComplete;
	public event EventHandler OnHideComplete;
	
	public void ShowStart()
	{
		if(OnShowStart != null) OnShowStart();
	}
	
	public void ShowComplete()
	{
		if(OnShowComplete != null) OnShowComplete();
	}
	
	public void HideComplete()
	{
		if(OnHideComplete != null) OnHideComplete();
	}
}

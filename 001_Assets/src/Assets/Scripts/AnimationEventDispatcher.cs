/*
 * Passes animation event names on to whatever handler is set in onAction.
 */
using UnityEngine;
using System;

public class AnimationEventDispatcher : MonoBehaviour
{
	public Action<String> onAction;
	
	public void OnEvent(string name)
	{
		Debug.Log("EXIT");
		if (onAction != null)
			onAction(name);
	}
}

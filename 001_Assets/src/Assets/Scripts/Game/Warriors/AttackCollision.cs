/*
 * Routes an animation event to handlers registered per animator state. Each state name holds one
 * multicast delegate, and AttackCollisionEvent invokes only the delegates whose state matches the
 * one now playing on layer 0, passing AnimatorEventType.custom. Start must run before the event
 * fires, because the event method reads the Animator that Start caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AttackCollision : MonoBehaviour
{
	private Animator _animator;
	Dictionary<string, UnitAnimatorEvent> frameEvents = new Dictionary<string, UnitAnimatorEvent>();

	public void SetHandlerToFrameEvent(string stateName, UnitAnimatorEvent handler)
	{
		if (handler == null)
		{
			Debug.LogError("Attention!! You try to add null listener handler");
			return;
		}

		if (frameEvents.ContainsKey(stateName))
		{
			Delegate[] hdls = frameEvents[stateName].GetInvocationList();
			// Delegate equality matches the same target and method, so a repeat registration is
			// refused instead of being invoked twice on each event.
			Delegate find = Array.Find(hdls, hdl => hdl.Equals(handler));

			if (find != null)
			{
				Debug.LogErrorFormat("You try add handler,that already listen frame event! Unit {0}, handler method {1}", 
					                    handler.Target, handler.Method);
				return;
			}

			frameEvents[stateName] += handler;

			Debug.LogFormat("Handler [target: {0}, method: {1}] now listen frame attack event",
				               handler.Target, handler.Method);
		}
		else
		{
			frameEvents.Add(stateName, handler);

			Debug.LogFormat("Open new state hub with name {2} !!! Handler [target: {0}, method: {1}] now listen frame attack event",
				               handler.Target, handler.Method, stateName);
		}
	}

	public void DeleteHandlerFrameEvent(string stateName, UnitAnimatorEvent handler)
	{
		if (frameEvents.ContainsKey(stateName))
		{
			// Removing the last handler leaves the key mapped to null, and AttackCollisionEvent's
			// null check skips such entries.
			frameEvents[stateName] -= handler;
		}
	}

	void Start()
	{
		_animator = GetComponent<Animator>();
	}

	public void AttackCollisionEvent()
	{
		int currentHash = _animator.GetCurrentAnimatorStateInfo(0).shortNameHash;

		foreach (string key in frameEvents.Keys)
		{
			if (currentHash == Animator.StringToHash(key) && frameEvents[key] != null)
			{
				frameEvents[key](AnimatorEventType.custom);
			}
		}
	}
}

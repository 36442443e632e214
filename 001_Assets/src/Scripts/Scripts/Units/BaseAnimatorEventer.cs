/*
 * Keeps handlers by state name and, from Unity's state-machine callbacks, passes each matching
 * handler the start, update or end type; a state matches when its short name hash equals the hash
 * of the registered name.
 */
using System.Collections.Generic;
using UnityEngine;

// Calls the handlers added for an animator state when the state starts, updates and ends.
public class BaseAnimatorEventer : StateMachineBehaviour
{
	protected Dictionary<string, UnitAnimatorEvent> _customStates = new Dictionary<string, UnitAnimatorEvent>();

	/// <summary>
	/// A second handler for the same name is combined into one multicast delegate, so both run;
	/// DeleteCustomState drops every handler of that name at once.
	/// </summary>
	public void AddNewCustomState(string stateName, UnitAnimatorEvent handler){
		if (_customStates.ContainsKey (stateName)) {
			_customStates [stateName] += handler;
		} else {
			_customStates.Add (stateName, handler);
		}
	}

	public void DeleteCustomState(string stateName){
		_customStates.Remove (stateName);
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		FireCustomStates(stateInfo, AnimatorEventType.start);
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		FireCustomStates(stateInfo, AnimatorEventType.update);
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		FireCustomStates(stateInfo, AnimatorEventType.end);
	}

	private void FireCustomStates(AnimatorStateInfo stateInfo, AnimatorEventType type){
		// Iterates a copy of the keys, so a handler may add or delete states while firing;
		// TryGetValue then skips a name deleted meanwhile.
		foreach (string stateName in new List<string>(_customStates.Keys)) {
			UnitAnimatorEvent handler;
			if (stateInfo.shortNameHash == Animator.StringToHash (stateName) && _customStates.TryGetValue(stateName, out handler) && handler != null) {
				handler (type);
			}
		}
	}
}

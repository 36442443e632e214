/*
 * Animator state behaviour that turns state enter, update and exit into start, update and end
 * calls. AnimatorEvent fires for the state whose name equals State's enum text. Each entry in the
 * inherited _customStates map fires when the hash of its name matches the playing state.
 * Custom-state listeners are looked up, checked and removed by state name, and a state left empty
 * is deleted. The info methods list every subscribed target and method for debugging.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UnitAnimatorBehaviour : BaseAnimatorEventer 
{
	public UnitAnimatorEvent AnimatorEvent;
	/// <summary>
	/// Raised on exit of the State animation, but only when AnimatorEvent also has listeners.
	/// </summary>
	public Action<UnitState> OnCurrentStateEnd;

	public UnitState State;
	private string currentPlayed;

	UnitAnimatorEvent GetListenerByState(string stateName){
		return _customStates [stateName];
	}
		

	/// <summary>
	/// Builds one line per listener with its target and method; a null delegate returns an error
	/// text instead.
	/// </summary>
	private string EventsInfo(UnitAnimatorEvent currentDelegate){
		string info = string.Empty;
	
		if (currentDelegate == null) {
			return "ERROR: YOU TRY TO GET INFO BY EMPTY(NULL) DELEGATE!";
		}

		Delegate[] listeners = currentDelegate.GetInvocationList ();
		for(int i = 0; i < listeners.Length; i++){
			info += string.Format ("listener: target [{0}], method[{1}] \n", listeners[i].Target, listeners[i].Method);
		}

		return	info;
	}
		
	//как по мне так не лучшее решение
	public bool hasListener(UnitAnimatorEvent listener){
		// Checks every custom state in turn and stops at the first one whose invocation list holds
		// the handler.
		foreach (string stateName in _customStates.Keys) {
			if (hasListenerInState (stateName, listener))
				return true;
		}

		return false;
	}

	public bool hasListenerInState(string StateName, UnitAnimatorEvent handler){
		UnitAnimatorEvent state = GetListenerByState (StateName);
		Delegate[] listeners = state.GetInvocationList ();
		// Delegate equality matches the same method on the same target, so a different lambda
		// never matches.
		Delegate l = Array.Find (listeners, lst => lst.Equals (handler));
		return !(l == null);
	}

	//проверяет есть ли ключ с словаре состояний 
	public bool hasStateKey(string stateName){
		return _customStates.ContainsKey (stateName);
	}

	//выводим в дебаг все эвенты, назначенные для состояния юнита (стандартное состояние)
	public string ActiveEventsInfo(){
		return EventsInfo (AnimatorEvent);
	}

	//выводим в дебаг все эвенты, назначенные для состояния юнита (anim_in, anim_out и прочее)
	public string CustomEventsInfo (){
		string info = string.Empty;

		foreach (var pair in _customStates) {
			info += "animation state: " + pair.Key + EventsInfo (pair.Value);
		}

		return info;
	}

	public void DeleteCustomStateListener(string stateName, UnitAnimatorEvent listener){
		UnitAnimatorEvent customState = GetListenerByState (stateName);
		if (customState != null) {
			// Removing the last listener leaves null, which the next check treats as empty, and
			// the whole state key is dropped.
			_customStates [stateName] -= listener;
		}
		if (_customStates [stateName] == null || _customStates [stateName].GetInvocationList ().Length < 1) {
			DeleteCustomState (stateName);
		}
	}

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// The standard state matches by full name against State's enum text; custom states match
		// by short-name hash.
		if (stateInfo.IsName(State.ToString())) {
			if(AnimatorEvent != null) AnimatorEvent(AnimatorEventType.start);
		}

		foreach (string stateName in _customStates.Keys) {
			// Each key is hashed on every call so the map can stay keyed by readable names; a key
			// whose hash equals the playing state's receives the same phase event.
			if (stateInfo.shortNameHash == Animator.StringToHash (stateName)) {
				_customStates [stateName] (AnimatorEventType.start);
			}
		}
	}

	//проверяет текущее состояние анимации на соответствие с заданным состоянием и только тогда предпринимает действия 

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		if (stateInfo.IsName (State.ToString ())) {		
			if (AnimatorEvent != null) AnimatorEvent (AnimatorEventType.update);
		}
		foreach (string stateName in _customStates.Keys) {
			if (stateInfo.shortNameHash == Animator.StringToHash (stateName)) {
				_customStates [stateName] (AnimatorEventType.update);
			}
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){
		// Exit sends end first, then OnCurrentStateEnd with State, so listeners see the end event
		// before the state-end callback.
		if (stateInfo.IsName(State.ToString()) && AnimatorEvent != null) {
			AnimatorEvent(AnimatorEventType.end);
			if(OnCurrentStateEnd != null) OnCurrentStateEnd(State);
		}
		foreach (string stateName in _customStates.Keys) {
			if (stateInfo.shortNameHash == Animator.StringToHash (stateName)) {
				_customStates [stateName] (AnimatorEventType.end);
			}
		}
	}
}

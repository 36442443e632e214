/*
 * Plays sound effects through SoundManager, for example from animation events, and keeps the last
 * managed source index for each SoundID so OnDestroy can stop those sounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimationSFX : MonoBehaviour {
	#pragma warning disable
	private Dictionary<SoundID, int> _sounds = new Dictionary<SoundID, int>();

	public void PlaySFX(SoundID soundId ){ 
		if(SoundManager.instance) {
			int soundIndex = SoundManager.instance.playEffect( soundId );
			if(soundIndex >= 0){
				_sounds[soundId] = soundIndex;
			}
		}
	}

	void OnDestroy() {
		foreach(KeyValuePair<SoundID, int> element in _sounds) {
			Debug.Log("TURN OFF SOUND: " + element.Value);
			SoundManager.instance.stopSound(element.Value);
		}

		_sounds.Clear();
	}
}

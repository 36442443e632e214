/*
 * Moves one AudioSource's volume linearly from a start to an end value over duration seconds in
 * Update, then clears the source and runs the optional callback.
 */
using UnityEngine;

public class MusicFader : MonoBehaviour {
	public float duration = 1f;

	private float _time;
	private float _volumeFrom;
	private float _volumeTo;
	private AudioSource _sound;

	private System.Action _completitionHandler;

	void Update() {
		if(_sound != null){
			bool completed = false;

			_time += Time.deltaTime;
			if(_time > duration) {
				_time = duration;
				completed = true;
			}

			float newVolume = Mathf.Lerp(_volumeFrom, _volumeTo, _time / duration);
			_sound.volume = newVolume;

			if( completed ) {
				finishSound();
			}
		}
	}

	public AudioSource getCurrentSound() {
		return _sound;
	}

	public void cancelCurrentOperation() {
		_sound = null;
		_completitionHandler = null;
	}

	public void startFading(float from, float to, AudioSource sound, System.Action completitionHandler = null) {
		// Starting on a different source snaps the old one to its target volume and fires its
		// callback first; re-targeting the same source fades on from its current volume instead.
		if(_sound != null && _sound != sound) {
			_sound.volume = _volumeTo;
			finishSound();
		}

		if(_sound == null) {
			_volumeFrom = from;
			_volumeTo = to;
			_sound = sound;
			_completitionHandler = completitionHandler;
		} else {
			_volumeFrom = _sound.volume;
			_volumeTo = to;
			_completitionHandler = completitionHandler;
		}
		_time = 0f;
	}

	private void finishSound() {
		_sound = null;
		if(_completitionHandler != null){
			_completitionHandler();
		}
	}

}

/*
 * Plays the hourglass sound as a loop from AnimationStart, and stops that loop whenever the object
 * is disabled or destroyed.
 */
using UnityEngine;

public class HourglassAnimation : MonoBehaviour {
	
	public void AnimationStart () {
        SoundManager.instance.playEffectLoop(SoundID.hourglassAnimation);
	}

    void StopSound()
    {
        SoundManager.instance.stopEffectLoop(SoundID.hourglassAnimation);
    }

    void OnDisable()
    {
        StopSound();
    }

    void OnDestroy()
    {
        StopSound();
    }
}

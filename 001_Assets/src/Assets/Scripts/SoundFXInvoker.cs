/*
 * Plays a sound for every gold, metal or teeth change the profile reports: an add sound for a
 * positive delta, a waste sound otherwise.
 */
using UnityEngine;

public class SoundFXInvoker : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Profile.instance.OnResourcesChange += OnProfileResourcesChange;
	}

	void OnProfileResourcesChange(Profile profile, ResourceKind kind, int delta) {
		// A delta of zero counts as spending and plays the waste sound.
		if(delta > 0) {
			switch(kind) {
			case ResourceKind.Gold: SoundManager.instance.playEffect(SoundID.goldAdd); break;
			case ResourceKind.Metal: SoundManager.instance.playEffect(SoundID.metalAdd); break;
			case ResourceKind.Teeth: SoundManager.instance.playEffect(SoundID.teethAdd); break;
			}
		} else {
			switch(kind) {
			case ResourceKind.Gold: SoundManager.instance.playEffect(SoundID.goldWaste); break;
			case ResourceKind.Metal: SoundManager.instance.playEffect(SoundID.metalWaste); break;
			case ResourceKind.Teeth: SoundManager.instance.playEffect(SoundID.teethWaste); break;
			}
		}
	}
}

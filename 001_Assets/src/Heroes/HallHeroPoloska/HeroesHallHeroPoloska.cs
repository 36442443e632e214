/*
 * Hides its GameObject 1.5 seconds after each enable, so reactivated particles switch off again.
 */
using UnityEngine;
using System.Collections;

public class HeroesHallParticleLifecycle : MonoBehaviour 
{
	void OnEnable()
	{
		StartCoroutine(DisableAfterDelay(1.5f));
	}

	IEnumerator DisableAfterDelay(float delay)
	{
		yield return new WaitForSeconds (delay);
		gameObject.SetActive (false);
	}
}

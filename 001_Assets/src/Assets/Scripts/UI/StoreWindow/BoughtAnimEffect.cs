/*
 * Plays a one-shot burst at a given point by turning on emission for three particle systems, then
 * destroys its own GameObject after a fixed delay.
 */
using System.Collections;
using UnityEngine;

public class BoughtAnimEffect : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem first;

	[SerializeField]
	private ParticleSystem second;

	[SerializeField]
	private ParticleSystem third;

	public void ShowAnimation(Vector3 startPosition)
	{
		base.gameObject.transform.position = startPosition;
		ParticleSystem.EmissionModule emission = first.GetComponent<ParticleSystem>().emission;
		emission.enabled = true;
		emission = second.GetComponent<ParticleSystem>().emission;
		emission.enabled = true;
		emission = third.GetComponent<ParticleSystem>().emission;
		emission.enabled = true;
		StartCoroutine(Showing());
	}

	private IEnumerator Showing()
	{
		yield return new WaitForSeconds(2.5f);
		// Destroying the object ends the effect, so every burst needs a fresh instance.
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

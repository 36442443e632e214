/*
 * Moves a particle effect from a start point toward a target at a speed scaled by a coefficient,
 * then destroys itself once it arrives.
 */
using System.Collections;
using UnityEngine;

public class BuyAnimEffect : MonoBehaviour
{
	private Vector3 finishPosition;

	public void StartMoving(Vector3 startPos, Vector3 finishPos, float speedCoef = 1f)
	{
		finishPosition = finishPos;
		base.gameObject.transform.position = startPos;
		ParticleSystem.EmissionModule emission = base.gameObject.GetComponent<ParticleSystem>().emission;
		emission.enabled = true;
		StartCoroutine(Moving(speedCoef));
	}

	private IEnumerator Moving(float speedCoef)
	{
		// The effect stops within 0.2 units of the target. At speedCoef 1 it covers 10 units per
		// second.
		while (Vector3.Distance(base.transform.position, finishPosition) > 0.2f)
		{
			base.transform.position = Vector3.MoveTowards(base.transform.position, finishPosition, Time.deltaTime * 10f * speedCoef);
			yield return null;
		}
		UnityEngine.Object.Destroy(base.gameObject);
	}
}

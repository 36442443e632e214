/*
 * Relays animation events to subscribers: the end of the fall animation is reported after a
 * one-second coroutine delay, and the end of the up animation is reported at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PosbggAnimator : MonoBehaviour
{
	public System.Action OnFallAnimationEnds;
	public System.Action OnUpAnimationEnds;

	public void FallAnimationEnds()
	{
		StartCoroutine(Wait());
		
	}

	public void UpAnimationEnds()
	{
		OnUpAnimationEnds();
	}

	IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
		OnFallAnimationEnds();
	}
}

/*
 * Each frame, mirrors local x scale whenever the world x scale turns negative, logging it.
 */
using UnityEngine;

public class ConstantScale : MonoBehaviour {

	private void Update () {
		var scale = transform.lossyScale.x;
		if (scale < 0)
		{
			transform.localScale = new Vector3(transform.localScale.x*-1, transform.localScale.y, transform.localScale.z);
			Debug.Log(scale);
		} 
	}
}

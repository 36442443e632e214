/*
 * Destroys the GameObject holding this component when Destrprt runs, after the current frame.
 */
using System;
using UnityEngine;

public class destr : MonoBehaviour
{
	private void Destrprt()
	{
		UnityEngine.Object.Destroy(this.gameObject);
	}
}

/*
 * Shifts every direct child of each listed parent forward or back along its local Z axis by a
 * fixed step, one step per call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

public class NavigationButtonDebug : MonoBehaviour {
	
	/// <summary>
	/// Step size in local units; deeper descendants move only because their parent moves.
	/// </summary>
	private const float INC_VALUE = 0.1f;

	public Text DepthLabel;

	public List<Transform> parents = new List<Transform>();

	public void IncreaseZDepth() {
		foreach (Transform parent in parents) {
			for( int i = 0; i < parent.childCount; ++i)
				parent.GetChild(i).localPosition += Vector3.forward * INC_VALUE;
		}
	}

	public void DecreaseZDepth() {
		foreach (Transform parent in parents) {
			for( int i = 0; i < parent.childCount; ++i)
				parent.GetChild(i).localPosition -= Vector3.forward * INC_VALUE;
		}
	}

}

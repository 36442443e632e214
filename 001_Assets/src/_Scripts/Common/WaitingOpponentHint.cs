/*
 * Counts a label down from 00:59 to 00:00, one step per scaled second, then stops.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class WaitingOpponentHint : MonoBehaviour
{
	public Text timer;

	// Use this for initialization
	void Start ()
	{
		StartCoroutine (doTimer ());
	}

	IEnumerator doTimer(){
		int i = 59;
		while (i >= 0) {
			// The "00" format pads to two digits, so 7 shows as 00:07.
			timer.text = "00:" + (i).ToString ("00");
			yield return new WaitForSeconds (1);
			i--;
		}
	}
}

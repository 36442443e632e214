/*
 * Displays the message that callers pass through setText.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitingPurchaseHint : MonoBehaviour
{
	public Text text;

	public void setText (string message)
	{
		text.text = message;
	}
}

/*
 * Shows the profile's town level in the label on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class HintLevelIndicator : MonoBehaviour
{
	public Text label;
	
	void Start ()
	{
		label.text = Profile.instance.townLevel.ToString();
	}
}

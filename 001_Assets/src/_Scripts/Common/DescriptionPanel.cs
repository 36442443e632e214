/*
 * Holds title and description labels for other code to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class DescriptionPanel : MonoBehaviour
{
	public Text title;
	public Text description;
	
	void Start ()
	{
	
	}
}

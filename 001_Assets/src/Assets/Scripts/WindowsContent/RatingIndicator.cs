using UnityEngine;
using UnityEngine.UI;

public class RatingIndicator : MonoBehaviour
{
	public Text label;

	// Use this for initialization
	void Start ()
	{
		label.text = Profile.instance.rating + string.Empty;
	}
}

using UnityEngine;

public class PivotTargeting : MonoBehaviour
{
	public Transform Pivot;

	// Update is called once per frame
	void Update ()
	{
		transform.position = Pivot.position;
	}
}

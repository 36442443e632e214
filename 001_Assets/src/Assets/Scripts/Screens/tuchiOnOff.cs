using UnityEngine;

// The clouds over the map's buildings: StartAnim clears the cloud of building `cloud` (its animator's "Open").
public class tuchiOnOff : MonoBehaviour
{
	public int cloud;
	public Animator[] clouds;

	public void StartAnim()
	{
		// A disabled component, a negative index or one past the array does nothing.
		if (enabled && cloud >= 0 && cloud < clouds.Length)
			clouds[cloud].SetTrigger("Open");
	}
}

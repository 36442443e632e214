/*
 * Added by Window.Create to each window instance, linking the object back to its Window wrapper.
 */
using UnityEngine;

public class WindowInfo : MonoBehaviour 
{
	public Window Window;

	private void Start()
	{
	}
}

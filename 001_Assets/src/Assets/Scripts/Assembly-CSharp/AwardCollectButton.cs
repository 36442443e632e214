/*
 * Raises OnPress with this button when its collider is clicked.
 */
using UnityEngine;

public class AwardCollectButton : MonoBehaviour
{
	public event AwardCollectButtonEventHandler OnPress;

	private void OnMouseDown()
	{
		if (this.OnPress != null)
		{
			this.OnPress(this);
		}
	}
}

/*
 * Passes show and hide completion calls on to the OnShow and OnHide subscribers, and does nothing
 * when there are none.
 */
using UnityEngine;

public class AwardCollectorAnimation : MonoBehaviour
{
	public event AwardCollectorAnimationEventHandler OnShow;

	public event AwardCollectorAnimationEventHandler OnHide;

	public void OnShowComplete()
	{
		if (this.OnShow != null)
		{
			this.OnShow();
		}
	}

	public void OnHideComplete()
	{
		if (this.OnHide != null)
		{
			this.OnHide();
		}
	}
}

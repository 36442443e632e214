/*
 * Raises OnHide when its public OnHideComplete method is called.
 */
using UnityEngine;

public delegate void HintCharacterAnimationEventHandler();

public class HintCharacterAnimation : MonoBehaviour 
{
	public event HintCharacterAnimationEventHandler OnHide;
	
	public void OnHideComplete()
	{
		if(OnHide != null)
		{
			OnHide();
		}
	}
}

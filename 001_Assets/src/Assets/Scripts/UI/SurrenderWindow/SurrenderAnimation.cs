using System;
using UnityEngine;

public class SurrenderAnimation : MonoBehaviour
{
	[HideInInspector]
	public bool isLoss;

	private void Start()
	{
		string text = "anim";
		if (isLoss)
		{
			text += "6";
		}
		else
		{
			int num = UnityEngine.Random.Range(1, 5);
			text = text + string.Empty + num;
		}
		Animator component = GetComponent<Animator>();
		component.Play(text);
	}

	public void StartExit()
	{
		if (this.OnStartExit != null)
		{
			this.OnStartExit();
		}
	}

	public void AnimationComplete()
	{
		if (this.OnComplete != null)
		{
			this.OnComplete();
		}
	}

	public event SurrenderAnimationEventHandler OnStartExit;

	public event SurrenderAnimationEventHandler OnComplete;
}

/*
 * Shows a storage button icon by activating it and playing its start animation, then resets it to
 * idle and hides it when OnAnimFinishes is called.
 */
using UnityEngine;

public class StorageButtonIconAnimator : MonoBehaviour
{
	private const string startKey = "start";

	private const string finishKey = "end";

	private const string loopKey = "loop";

	private const string startAnimName = "Botton_Start";

	private const string idleAnimName = "Botton_Storage_Idle";

	private const string finishAnimName = "Botton_Fin";

	private Animator animator;

	/// <summary>
	/// Caches the Animator and keeps the icon hidden until OpenAnimStart is called.
	/// </summary>
	private void Awake()
	{
		animator = GetComponent<Animator>();
		base.gameObject.SetActive(false);
	}

	public void OpenAnimStart()
	{
		base.gameObject.SetActive(true);
		animator.Play("Botton_Start", 0);
	}

	public void OnAnimFinishes()
	{
		animator.Play("Botton_Storage_Idle", 0);
		base.gameObject.SetActive(false);
	}

	public void AnimFinish()
	{
		animator.Play("Botton_Fin", 0);
	}
}

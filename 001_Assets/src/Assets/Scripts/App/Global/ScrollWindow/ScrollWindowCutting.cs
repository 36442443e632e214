/*
 * Plays a one-shot animation that cuts a scroll window apart. The left, right, header and optional
 * center pieces fly off with eased moves and rotations while the cutting animators and particles
 * run. Start prepares the pieces by stopping the animators, hiding the particles and raising
 * renderer sorting orders by 100. ShowAnimation starts the effects and schedules all tweens after
 * a 1.5 second delay. When the right side's tween starts, the masks are switched off and the
 * effects stop, and the left side's position tween raises OnAnimationComplete when it ends.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class ScrollWindowCutting : MonoBehaviour
{
	/// <summary>
	/// This mask is found on an ancestor in Start, and CuttingStart disables it so the pieces are
	/// no longer clipped once they move past the window bounds.
	/// </summary>
	private Mask scrollWindowMask;

	public event ScrollWindowCuttingEventHandler OnAnimationComplete;

	public Transform spriteMaskParent;
	public GameObject leftSide;
	public GameObject rightSide;
	public GameObject centerSide;
	public GameObject header;
	public Animator[] cuttingAnimators;
	public GameObject particles;
	public SkinnedMeshRenderer[] meshRenderers;
	public SpriteRenderer[] spriteRenderers;
	public GameObject[] unecessaryObjects;

	void Start()
	{
		scrollWindowMask = GetComponentInParent<Mask>();
		particles.SetActive(false);

		foreach(Animator animator in cuttingAnimators)
		{
			animator.enabled = false;
		}

		foreach(SkinnedMeshRenderer skinnedMeshRenderer in meshRenderers)
		{
			// Adding 100 draws these pieces in front of renderers in the same sorting layer whose
			// order is lower.
			skinnedMeshRenderer.sortingOrder += 100;
		}

		foreach(SpriteRenderer spriteRenderer in spriteRenderers)
		{
			spriteRenderer.sortingOrder += 100;
		}
	}

	private void PlayCutting()
	{
		particles.SetActive(true);

		foreach(Animator animator in cuttingAnimators)
		{
			animator.enabled = true;
		}
	}

	private void StopCutting()
	{
		particles.SetActive(false);

		foreach(Animator animator in cuttingAnimators)
		{
			animator.enabled = false;
		}

		// Objects listed here stay hidden afterwards, because nothing in this class turns them
		// back on.
		foreach(GameObject go in unecessaryObjects)
		{
			go.SetActive(false);
		}
	}

	public void ShowAnimation()
	{
		// Every tween waits this long, so the cutting effects play alone for 1.5 seconds before
		// the pieces move.
		float DELAY = 1.5f;

		PlayCutting();

		TweenParms parms;

		// The offset is added to the current local position, so a left side at (0,0) ends at
		// (-600,-1200). Its extra 0.05s delay means it ends at 2.55s, and no other tween ends
		// later, so it carries the completion callback.
		parms = new TweenParms().Prop("localPosition", leftSide.transform.localPosition + new Vector3(-600f, -1200f, 0f)).Ease(EaseType.EaseInCubic).Delay(DELAY + 0.05f);
		parms.OnComplete(CuttingComplete);
		HOTween.To(leftSide.transform, 1f, parms);

		parms = new TweenParms().Prop("localPosition", rightSide.transform.localPosition + new Vector3(600f, -1200f, 0f)).Ease(EaseType.EaseInCubic).Delay(DELAY);
		// The right side's tweens start at 1.5s with the earliest group, so its OnStart drops the
		// masks just as the motion begins.
		parms.OnStart(CuttingStart);
		HOTween.To(rightSide.transform, 1f, parms);

		parms = new TweenParms().Prop("localEulerAngles", leftSide.transform.localEulerAngles + new Vector3(0f, 0f, 45f)).Ease(EaseType.EaseInCubic).Delay(DELAY + 0.05f);
		HOTween.To(leftSide.transform, 1f, parms);

		parms = new TweenParms().Prop("localEulerAngles", rightSide.transform.localEulerAngles + new Vector3(0f, 0f, -45f)).Ease(EaseType.EaseInCubic).Delay(DELAY);
		HOTween.To(rightSide.transform, 1f, parms);

		// The header uses a shorter 0.75 second tween and moves up and left, where the side pieces
		// move down.
		parms = new TweenParms().Prop("localPosition", header.transform.localPosition + new Vector3(-200f, 400f, 0f)).Ease(EaseType.EaseInCubic).Delay(DELAY);
		HOTween.To(header.transform, 0.75f, parms);

		parms = new TweenParms().Prop("localEulerAngles", header.transform.localEulerAngles + new Vector3(0f, 0f, 45f)).Ease(EaseType.EaseInCubic).Delay(DELAY);
		HOTween.To(header.transform, 0.75f, parms);

		// centerSide is optional, and without it only three pieces move.
		if(centerSide != null)
		{
			parms = new TweenParms().Prop("localPosition", centerSide.transform.localPosition + new Vector3(0f, -1200f, 0f)).Ease(EaseType.EaseInCubic).Delay(DELAY);
			HOTween.To(centerSide.transform, 1f, parms);

			parms = new TweenParms().Prop("localEulerAngles", centerSide.transform.localEulerAngles + new Vector3(0f, 0f, -15f)).Ease(EaseType.EaseInCubic).Delay(DELAY);
			HOTween.To(centerSide.transform, 1f, parms);
		}
	}

	private void CuttingStart()
	{
		// Disabling both the mask's graphic and the mask hides that graphic and removes the
		// clipping.
		scrollWindowMask.graphic.enabled = false;
		scrollWindowMask.enabled = false;

		spriteMaskParent.gameObject.SetActive(false);
		StopCutting();
	}

	private void CuttingComplete()
	{
		if(OnAnimationComplete != null)
			OnAnimationComplete(this);
	}
}

/*
 * Prepares the award scene on Start. Child skinned-mesh and sprite renderers are lifted 100 in
 * sorting order, the spider renderers are moved to the "AbilityEffect" layer at order 1000, and
 * the entry sound plays. HideAwards and Fall are called from outside to hide the scrolls and play
 * the "Fall" state.
 */
using UnityEngine;

public class AwardAnimation : MonoBehaviour
{
	public AwardScroll[] scrolls;

	public SkinnedMeshRenderer[] spiders;

	public Animator animator;

	public GameObject[] particles;

	private void Start()
	{
		// GetComponentsInChildren includes this object's own renderers, and the spider renderers'
		// orders are overwritten below.
		Component[] componentsInChildren = GetComponentsInChildren<SkinnedMeshRenderer>();
		foreach (Component component in componentsInChildren)
		{
			SkinnedMeshRenderer skinnedMeshRenderer = (SkinnedMeshRenderer)component;
			skinnedMeshRenderer.sortingOrder += 100;
		}
		componentsInChildren = GetComponentsInChildren<SpriteRenderer>();
		foreach (Component component in componentsInChildren)
		{
			SpriteRenderer spriteRenderer = (SpriteRenderer)component;
			spriteRenderer.sortingOrder += 100;
		}
		for (int k = 0; k < spiders.Length; k++)
		{
			spiders[k].sortingLayerName = "AbilityEffect";
			spiders[k].sortingOrder = 1000;
		}
		SoundManager.instance.playEffect(SoundID.awardsEntry);
	}

	public void HideAwards(float delay)
	{
		for (int i = 0; i < scrolls.Length; i++)
		{
			scrolls[i].Hide(delay);
		}
	}

	/// <summary>
	/// Only the children of each particle object are deactivated; the particle objects themselves
	/// stay active.
	/// </summary>
	public void Fall()
	{
		animator.Play("Fall");
		foreach (GameObject gameObject in particles)
		{
			for (int j = 0; j < gameObject.transform.childCount; j++)
			{
				gameObject.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
	}
}

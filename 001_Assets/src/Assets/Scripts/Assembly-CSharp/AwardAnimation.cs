using UnityEngine;

public class AwardAnimation : MonoBehaviour
{
	public AwardScroll[] scrolls;

	public SkinnedMeshRenderer[] spiders;

	public Animator animator;

	public GameObject[] particles;

	private void Start()
	{
		Component[] componentsInChildren = GetComponentsInChildren<SkinnedMeshRenderer>();
		Component[] array = componentsInChildren;
		foreach (Component component in array)
		{
			SkinnedMeshRenderer skinnedMeshRenderer = (SkinnedMeshRenderer)component;
			skinnedMeshRenderer.sortingOrder += 100;
		}
		componentsInChildren = GetComponentsInChildren<SpriteRenderer>();
		Component[] array2 = componentsInChildren;
		foreach (Component component2 in array2)
		{
			SpriteRenderer spriteRenderer = (SpriteRenderer)component2;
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
		AwardScroll[] array = scrolls;
		for (int i = 0; i < array.Length; i++)
		{
			array[i].Hide(delay);
		}
	}

	public void Fall()
	{
		animator.Play("Fall");
		GameObject[] array = particles;
		foreach (GameObject gameObject in array)
		{
			for (int j = 0; j < gameObject.transform.childCount; j++)
			{
				gameObject.transform.GetChild(j).gameObject.SetActive(false);
			}
		}
	}
}

/*
 * On Start, sets the sorting of child renderers and then of extra renderers listed in the
 * inspector. Child renderers go on SpecialMaskLayer with fixed orders: skinned meshes 401, meshes
 * 500, sprites 600. The listed extras then get increasing orders above these: sprites 700+i,
 * skinned meshes 750+i, meshes 801+i, front sprites 1000+i. The extras are set last, so an extra
 * that is also a child keeps its extra order.
 */
using UnityEngine;

public class HeroesHallSortingOrder : MonoBehaviour
{
	public SkinnedMeshRenderer[] additionalSkinnedMeshes;
	public MeshRenderer[] additionalMeshes;
	public SpriteRenderer[] additionalSprites;
	public SpriteRenderer[] additionalFrontSprites;

	
	void Start() 
	{
		SetSortingOrder();
		SortOrderAdditionalObjects();
		SortOrderToFront();
	}

	void SetSortingOrder()
	{
		// Without the includeInactive argument, only active children are collected.
		SpriteRenderer[] sprites = GetComponentsInChildren<SpriteRenderer>();
		for(int i = 0; i < sprites.Length; i++) 
		{
			sprites[i].sortingOrder = 600;
			sprites[i].sortingLayerName = "SpecialMaskLayer";
		}

		SkinnedMeshRenderer[] skinnedMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
		for(int i = 0; i < skinnedMeshes.Length; i++) 
		{
			skinnedMeshes[i].sortingOrder = 401;
			skinnedMeshes[i].sortingLayerName = "SpecialMaskLayer";
		}

		MeshRenderer[] meshes = GetComponentsInChildren<MeshRenderer>();
		for(int i = 0; i < meshes.Length; i++) 
		{
			meshes[i].sortingOrder = 500;
			meshes[i].sortingLayerName = "SpecialMaskLayer";
		}
	}

	void SortOrderAdditionalObjects()
	{
		for(int i = 0; i < additionalSprites.Length; i++) 
		{
			// For example, three extra sprites get orders 700, 701 and 702.
			additionalSprites[i].sortingOrder = 700 + i;
		}

		for(int i = 0; i < additionalSkinnedMeshes.Length; i++) 
		{
			additionalSkinnedMeshes[i].sortingOrder = 750 + i;
		}

		for(int i = 0; i < additionalMeshes.Length; i++) 
		{
			additionalMeshes[i].sortingOrder = 801 + i;
		}
	}

	void SortOrderToFront()
	{
		for(int i = 0; i < additionalFrontSprites.Length; i++) 
		{
			additionalFrontSprites[i].sortingOrder = 1000 + i;
		}
	}

}

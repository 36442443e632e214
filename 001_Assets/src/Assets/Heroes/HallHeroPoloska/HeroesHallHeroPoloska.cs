/*
 * Manages a hero strip shown in the hall. Start lifts every child renderer, inactive ones
 * included, 500 sorting steps higher. ShowHeroButton raises OnPoloskaReachButton. FlyComplete
 * turns on the particles and raises OnPoloskaComplete. Disabling the strip parks it at x = -20,
 * keeping y and z. OnLowRarityHeroComplete resets the icon to unit scale.
 */
using UnityEngine;

public class HeroesHallHeroPoloska : MonoBehaviour
{
	public delegate void HeroPoloskaDel();
	
	public event HeroPoloskaDel OnPoloskaReachButton;
	public event HeroPoloskaDel OnPoloskaComplete;

	public bool isFlyPoloska;
	public GameObject particles;
	
	public GameObject IconObject;
	float _offScreenPosX = -20.0f;
	HeroesHallItem _currentHero;
	
	void Start()
	{			
		_currentHero = GetComponent<HeroesHallItem>();

		// Passing true also collects inactive children, so renderers switched on later are lifted
		// as well.
		SkinnedMeshRenderer[] meshes = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach (SkinnedMeshRenderer mesh in meshes)
			mesh.sortingOrder += 500;

		MeshRenderer[] colliders = gameObject.GetComponentsInChildren<MeshRenderer>(true);
		foreach (MeshRenderer collider in colliders)
			collider.sortingOrder += 500;

		SpriteRenderer[] sprites = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach (SpriteRenderer sprite in sprites)
			sprite.sortingOrder += 500;
	}

	void OnDisable()
	{
		Vector3 currentPos = new Vector3(_offScreenPosX, transform.position.y, transform.position.z);
		transform.position = currentPos;
	}
	
	private void ShowHeroButton()
	{
		if(OnPoloskaReachButton != null)
			OnPoloskaReachButton();
	}
	
	private void FlyComplete()
	{				
		particles.SetActive(true);
		
		if(OnPoloskaComplete != null)
			OnPoloskaComplete();
	}
	
	public void OnLowRarityHeroComplete()
	{
		IconObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}
}

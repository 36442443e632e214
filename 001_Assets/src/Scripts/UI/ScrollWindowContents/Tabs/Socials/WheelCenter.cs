/*
 * Tappable hub of a collection wheel. SetupWheelCenter stores whether the collection is complete
 * and sets the animator's isCollected flag to match. A click or touch that lands on this collider
 * while the collection is complete fires CollectionReady with IsMainWheel and clears the animation
 * flag.
 */
using System;
using UnityEngine;

public class WheelCenter : MonoBehaviour
{
	[SerializeField]
	private Animator animComponent;

	[SerializeField]
	private CircleCollider2D colliderComponent;

	static private string animKey = "isCollected";

	public Action<bool> CollectionReady;

	public bool IsMainWheel = false;

	[HideInInspector]
	public bool IsCollectionFull;

	void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{
		Vector2 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// A raycast with a zero direction returns the collider under the point itself.
			RaycastHit2D hit = Physics2D.Raycast(touchPos, Vector2.zero);
			if (hit.collider != null && hit.collider.Equals(colliderComponent) && IsCollectionFull)
			{
				SendCollected();
			}
		}
	}

	public void SetupWheelCenter(bool isCollected)
	{
		IsCollectionFull = isCollected;

		animComponent.SetBool(animKey, isCollected);
	}
	

	void SendCollected()
	{
		CollectionReady.Invoke(IsMainWheel);
		
		animComponent.SetBool(animKey, false);
	}
}

/*
 * Moves background layers with the device gyroscope to give a parallax effect. Each frame the gyro
 * rotation rate adds to a clamped tilt factor, currentFactor eases toward it by
 * Info.parallaxInertia, and each layer is offset by moveDelta times that value times its layer
 * weight. Start gives every child skinned mesh, mesh and sprite renderer the same sortingOrder.
 */
using UnityEngine;


public class ParallaxBackgroundLayer : MonoBehaviour
{
	public bool customFactor;
	public float factor;
}

public class ParallaxBackground : MonoBehaviour
{
	public ParallaxBackgroundLayer[] layers;
	public Vector2 moveDelta = new Vector2(0.5f, 0.2f);
	public int sortingOrder = -20;
	
	private Vector2 _factor = Vector2.zero;
	public Vector2 factor
	{
		get
		{
			return _factor;
		}
		set
		{
			// Clamping keeps each axis within -1 to 1, so a layer's offset never exceeds moveDelta
			// times its weight.
			_factor = new Vector2(Mathf.Clamp(value.x, -1f, 1f), Mathf.Clamp(value.y, -1f, 1f));
		}
	}
	private Vector2 currentFactor = Vector2.zero;


	void Start()
	{
		var renderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach (var r in renderers)
		{
			r.sortingOrder = sortingOrder;
		}
		
		var renderers2 = gameObject.GetComponentsInChildren<MeshRenderer>(true);
		foreach (var r in renderers2)
		{
			r.sortingOrder = sortingOrder;
		}
		
		var renderers3 = gameObject.GetComponentsInChildren<SpriteRenderer>(true);
		foreach (var r in renderers3)
		{
			r.sortingOrder = sortingOrder;
		}
	}

	void Update()
	{
		factor = factor + new Vector2(-Input.gyro.rotationRateUnbiased.y * Info.parallaxGyroFactor,
			-Input.gyro.rotationRateUnbiased.x * Info.parallaxGyroFactor);
		
		currentFactor = currentFactor + (factor - currentFactor) * Info.parallaxInertia;

		for (int i = 0; i < this.layers.Length; i++)
		{
			float layerFactor = 1;
			if (this.layers[i].customFactor)
			{
				layerFactor = this.layers[i].factor;
			}
			else
			{
				// Default weights fall evenly from 1 for the first layer to 0 for the last; with
				// three layers they are 1, 0.5 and 0.
				layerFactor = (1.0f / (this.layers.Length - 1.0f)) * (this.layers.Length - i - 1.0f);
			}
			float x = (this.moveDelta.x * this.currentFactor.x) * layerFactor;
			float y = (this.moveDelta.y * this.currentFactor.y) * layerFactor;
			// The existing z is kept, so only x and y change.
			this.layers[i].gameObject.transform.localPosition = new Vector3(x,y,this.layers[i].gameObject.transform.localPosition.z);
		}
	}
}

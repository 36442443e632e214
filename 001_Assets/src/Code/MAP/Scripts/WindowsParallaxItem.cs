/*
 * Offsets an object from its starting local position by the shared parallax factor times its layer
 * delta and multiplier, and registers with WindowsParallax only while enabled.
 */
using UnityEngine;

public class WindowsParallaxItem : MonoBehaviour
{	
	public float customDelta = 0f;
	public bool initPosIsZero = false;
    public bool inverseX = false;
    public bool inverseY = false;
    
	
	public WindowsParallaxLayer layer = WindowsParallaxLayer.Layer1;
	
	public float multiplier = 1;
	
	private Vector3 initPos;
	
	void Awake ()
	{
		// initPosIsZero makes the offsets measured from the origin instead of the starting
		// position.
		initPos = initPosIsZero ? Vector3.zero : transform.localPosition;
	}
	
	void OnEnable ()
	{
		// Items enabled while no WindowsParallax instance exists are not registered.
		if (WindowsParallax.instance != null)
			WindowsParallax.instance.AddItem (this)	;
	}
	
	void OnDisable ()
	{
		if (WindowsParallax.instance != null)
			WindowsParallax.instance.RemoveItem (this);
	}
	
	public void UpdatePosition (Vector2 factor)
	{		
		float delta = customDelta;
		if (layer != WindowsParallaxLayer.Undefined) 
		{
			// The layer's integer value minus one indexes Info.parallaxLayers; Undefined uses
			// customDelta instead.
			delta = Info.parallaxLayers [(int)layer-1];
		}

        int inverseModifierX = inverseX ? -1 : 1;
        int inverseModifierY = inverseY ? -1 : 1;

        transform.localPosition = initPos + new Vector3 (delta * factor.x * inverseModifierX, delta * factor.y * inverseModifierY, 0) * multiplier;
	}
}

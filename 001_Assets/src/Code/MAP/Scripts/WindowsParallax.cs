/*
 * Produces tilt-driven parallax. Each frame the accelerometer x and y, scaled by
 * Info.parallaxGyroFactor and 2.5 and clamped to [-1, 1], become a target that currentFactor eases
 * toward. The eased value is then sent to every registered item.
 */
using UnityEngine;
using System.Collections.Generic;

public class WindowsParallax : MonoBehaviour 
{
	readonly float androidParaImplifier = 2.5f;
	
	public static WindowsParallax instance = null;
	
	private Vector2 _factor = Vector2.zero;
	
	public Vector2 factor 
	{
		get 
		{
			return _factor;
		}
		
		set 
		{
			_factor = new Vector2 (Mathf.Clamp (value.x, -1, 1), Mathf.Clamp (value.y, -1, 1));
		}
	}
	
	private Vector2 currentFactor = Vector2.zero;
	
	private List<WindowsParallaxItem> items = new List<WindowsParallaxItem>();
	
	void Awake () 
	{
		instance = this;
	}
	
	void Update () 
	{
		factor = new Vector2 (Input.acceleration.x * Info.parallaxGyroFactor * androidParaImplifier, Input.acceleration.y * Info.parallaxGyroFactor * androidParaImplifier);
		// Moves a fraction Info.parallaxInertia of the remaining gap each frame: with target 1 and
		// inertia 0.1, the value goes 0.1, then 0.19.
		currentFactor += (factor - currentFactor) * Info.parallaxInertia;
		foreach (WindowsParallaxItem item in items)
		{
			item.UpdatePosition (currentFactor);
		}
	}
	
	public void AddItem (WindowsParallaxItem item)
	{
		items.Add (item);
	}
	
	public void RemoveItem (WindowsParallaxItem item)
	{
		items.Remove (item);
	}
}

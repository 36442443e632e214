/*
 * Holds one ray request and its result: the ray, a random GUID id, a one-shot flag and an optional
 * callback. Assigning hitedObject fires the callback with the hit's Collider2D, or null, together
 * with the caller's additionalData.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;


public class RaycastManagerData
{
	public readonly string RayID;
	
	public Ray ray;
	public bool isOneShot { get; private set; }
	public OnRaycastEvent OnCurrentRayHit;
	
	private GameObject _hitedObject;	
	private object additionalData;
	
	public RaycastManagerData(Vector2 rayOrig, Vector2 rayDirect, object additionalData, bool isOneShot) 
	{
		RayID = Guid.NewGuid().ToString();
		this.isOneShot = isOneShot;
		// The Vector2 arguments convert implicitly to Vector3 with z = 0.
		ray = new Ray(rayOrig, rayDirect);
		this.additionalData = additionalData;
	}

	public RaycastManagerData(Ray ray, object additionalData, bool isOneShot) 
	{
		RayID = Guid.NewGuid().ToString();
		this.isOneShot = isOneShot;
		this.ray = ray;
		this.additionalData = additionalData;
	}
	
	public GameObject hitedObject
	{
		get { return _hitedObject; }
		set
		{
			_hitedObject = value;
			
			if (OnCurrentRayHit != null)
			{
				// Uses Unity's object truth test, so a destroyed object counts as no hit and the
				// callback gets null.
				if (_hitedObject)
				{
					OnCurrentRayHit(_hitedObject.GetComponent<Collider2D>(), additionalData);
				}
				else
				{
					OnCurrentRayHit(null, additionalData);
				}
			}
		}
	}

	/// <summary>
	/// The only way to change isOneShot after construction, and it can only turn it on.
	/// </summary>
	public void FinalizeOnNexIteration()
	{
		isOneShot = true;
	}
	
	public override string ToString ()
	{
		return string.Format ("RayID: [{0}], rayinfo:[{1}], hitedObject:[{2}]", RayID, ray, _hitedObject);
	}
}

/*
 * Queues 2D physics raycasts and resolves them each frame in Update, recording for each ray the
 * hit object whose collider transform has the lowest z. Raycast registers a ray and returns its
 * ID, which is then used to move or stop that ray. One-shot rays are cast in the next unblocked
 * Update and then removed, while the others are recast every frame until stopped or cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class RaycastManager : MonoBehaviour
{
	private List<RaycastManagerData> raycastsData = new List<RaycastManagerData>();
	public bool isBlockRaycast;

	private static RaycastManager _instance;
	
	public static RaycastManager instance
	{
		get
		{
			// The Unity null check also treats a destroyed instance as missing, so a new
			// persistent host object is created and kept across scene loads.
			if (!_instance)
			{
				GameObject obj = new GameObject("_RaycastManager");
				DontDestroyOnLoad(obj);
				_instance = obj.AddComponent<RaycastManager>();
			}
			return _instance;
		}	
	}

	public string Raycast(Ray ray, object additionalData, bool isOneShot = true, OnRaycastEvent callback = null)
	{
		RaycastManagerData newData = new RaycastManagerData(ray, additionalData, isOneShot);
		newData.OnCurrentRayHit = callback;
		raycastsData.Add(newData);
		
		return newData.RayID;
	}

	public string Raycast(Vector2 from, Vector2 to, object additionalData, GameObject hitedObject, bool isOneShot = true, OnRaycastEvent callback = null)
	{
		RaycastManagerData newData = new RaycastManagerData(from, to - from, additionalData, isOneShot);
		newData.OnCurrentRayHit = callback;
		raycastsData.Add(newData);
		
		return newData.RayID;
	}

	public void UpdateRayPosition(string id, Ray ray)
	{
		RaycastManagerData data = raycastsData.Find(r => r.RayID == id);
		if (data != null)
		{
			data.ray = ray;
		}
	}

	public void UpdateRayPosition(string id, Vector3 rayPosition)
	{
		RaycastManagerData data = raycastsData.Find(r => r.RayID == id);
		if (data != null)
		{
			data.ray = Camera.main.ScreenPointToRay(rayPosition);
		}
	}
	
	public void StopRaycast(string raycastID)
	{
		RaycastManagerData data = raycastsData.Find(r => r.RayID == raycastID);
		if (data != null)
		{
			data.FinalizeOnNexIteration();
		}
	}

	public void StopAllRaycast()
	{
		raycastsData.Clear();
	}

	public int raycastsCount
	{
		get { return raycastsData.Count; }
	}
	
	void Update()
	{
		// While blocked, no ray is cast and no one-shot ray is removed, so they stay queued until
		// the block is lifted.
		if (isBlockRaycast)
		{
			return;
		}
		
		foreach (RaycastManagerData rayManagerData in raycastsData)
		{
			RaycastHit2D[] allHit = Physics2D.RaycastAll(rayManagerData.ray.origin, rayManagerData.ray.direction, 10000);
			
			// Ascending z puts the smallest z first, so a collider at z -1 wins over one at z 3.
			Array.Sort(allHit, delegate(RaycastHit2D a, RaycastHit2D b) { return a.collider.transform.position.z.CompareTo(b.collider.transform.position.z); });
			
			if (allHit.Length > 0)
			{
				rayManagerData.hitedObject = allHit[0].collider.gameObject;
			}
			else if (!rayManagerData.isOneShot)
			{
				// A persistent ray that misses loses its previous hit, while a one-shot ray that
				// misses keeps whatever object it already held.
				rayManagerData.hitedObject = null;
			}
		
			Debug.DrawRay(rayManagerData.ray.origin, rayManagerData.ray.direction*10000, Color.green);
		}

		raycastsData.RemoveAll(rd => rd.isOneShot);
	}
}

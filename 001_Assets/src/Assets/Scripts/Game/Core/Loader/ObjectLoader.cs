/*
 * Loads and instantiates prefabs by object type and id. init must run first: it reads the
 * config/units JSON into a map from "type_id" keys to Resources paths. getPrefab turns a key into
 * a path, loads that path once and caches it, and both getInstance overloads clone the cached
 * prefab.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ObjectLoader
{
	private static ObjectLoader __instance;

	private Dictionary<string, string> _unitPaths;

	private Dictionary<string, UnityEngine.Object> _cache = new Dictionary<string, UnityEngine.Object>();

	public static ObjectLoader instance => __instance;

	public static void init()
	{
		__instance = new ObjectLoader();
		__instance.initImp();
	}

	private void initImp()
	{
		string filePath = "config/units";
		string json = ResourceLoader.loadText(filePath);
		_unitPaths = JsonMapper.ToObject<Dictionary<string, string>>(json);
	}

	public void clear()
	{
		List<string> list = new List<string>(_cache.Keys);
		for (int i = 0; i < list.Count; i++)
		{
			_cache[list[i]] = null;
		}
		_cache.Clear();
	}

	public GameObject getInstance(ObjectType type, int id, Vector3 position, Quaternion rotation)
	{
		UnityEngine.Object prefab = getPrefab(type, id);
		return UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject;
	}

	public GameObject getInstance(ObjectType type, int id)
	{
		UnityEngine.Object prefab = getPrefab(type, id);
		return UnityEngine.Object.Instantiate(prefab) as GameObject;
	}

	public UnityEngine.Object getPrefab(ObjectType type, int id)
	{
		// The key is the enum name plus the id, e.g. an ObjectType value named Foo with id 3 gives
		// "Foo_3", which must match a key in the units config.
		string key = $"{type}_{id}";
		if (_unitPaths.TryGetValue(key, out var path))
		{
			// A cached entry that Unity now compares equal to null is loaded again instead of
			// being returned.
			if (_cache.TryGetValue(path, out var prefab) && prefab != null)
			{
				return prefab;
			}
			// If the load fails, the error is logged, nothing is cached, and null is returned.
			prefab = Resources.Load(path);
			if (prefab != null)
			{
				_cache[path] = prefab;
			}
			else
			{
				Debug.LogErrorFormat("object for key {0} not loaded at path: {1}", key, path);
			}
			return prefab;
		}
		Debug.LogErrorFormat("path not found for object: {0}", key);
		return null;
	}
}

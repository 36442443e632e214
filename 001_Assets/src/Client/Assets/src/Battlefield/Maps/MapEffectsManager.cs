/*
 * Loads every asset in the map-effects resource folder once and keeps an instance of each as a
 * prototype under one parent. Play clones the prototype of the requested type and tracks the
 * clone, which ClearField destroys and findEffectWithId searches by unit id.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class MapEffectsManager : BaseEffectManager
{
	private List<BaseMapAbility> _instantiated = new List<BaseMapAbility>();
	private List<BaseMapAbility> _prototypeCache = new List<BaseMapAbility>();

	public MapEffectsManager()
	{
		// With no assets, the cache stays empty and every Play just logs an error and returns
		// null.
		var effects = Resources.LoadAll(PATH_TO_EFFECTS + signature);
		if (effects.Length > 0)
		{
			_effectsParent = new GameObject("MapEffects").transform;
			Vector3 localPos = _effectsParent.localPosition;
			localPos.z = -10;
			localPos.y = 0;
			_effectsParent.localPosition = localPos;
			fillPrototypes(effects);
		}
	}
	   
	public override string signature
	{
		get
		{
			return "MapEffects/";
		}
	}

	public void ClearField()
	{
		for (int i = 0; i < _instantiated.Count; i++)
		{
			if (_instantiated[i] != null) UnityEngine.Object.Destroy(_instantiated[i].gameObject);
		}
		_instantiated.Clear();
	}

	private void fillPrototypes(UnityEngine.Object[] effects)
	{
		for (int i = 0; i < effects.Length; i++)
		{
			var effect = (UnityEngine.Object.Instantiate(effects[i]) as GameObject).GetComponent<BaseMapAbility>();

			effect.transform.SetParent(_effectsParent, false);
			_prototypeCache.Add(effect);
		}

	}

	public BaseMapAbility Play(MapAbilityType type, object additionallyData)
	{
		// Unity's == treats destroyed objects as null, so clones destroyed elsewhere are pruned
		// here.
		_instantiated.RemoveAll((eff) => { return eff == null; });
		// Only the first prototype of a type is ever used.
		BaseMapAbility prototype = _prototypeCache.Find(x => x.type == type);

		if (prototype)
		{
			var instance = UnityEngine.Object.Instantiate(prototype.gameObject) as GameObject;
			var bEffect = instance.GetComponent<BaseMapAbility>();

			bEffect.Play(additionallyData);
			// The clone has no parent, so this puts it at world origin, after Play has run.
			instance.transform.localPosition = Vector3.zero;
			_instantiated.Add(bEffect);
			return bEffect;
		}
		else
		{
			Debug.LogError("prototype not found for effect: " + type);
		}
		return null;
	}

	public BaseMapAbility findEffectWithId(int id)
	{
		return _instantiated.Find((x) => x.getUnitId() == id);
	}
}

/*
 * Wraps one UI window. Create loads a prefab from Resources under gui/Windows, instantiates it
 * under a parent and adds a WindowInfo that points back to this wrapper. Destroy removes the
 * instance. Listeners registered with AddOnPopedNotify are called by the next OnPoped with the pop
 * type, then all of them are dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window
{
	public delegate void OnPopedNotify(string PopType);

	public string Name { get; private set; }
	public GameObject Prefab { get; private set; }
	public GameObject Object { get; private set; }

	public const string PrefabsPath = "gui/Windows";

	public const string PopTypeClose = "PopTypeClose";

	private List<OnPopedNotify> _onPopedNotify;

	public bool Create(string name, Transform parent)
	{
		// Any earlier instance is destroyed first, so one wrapper holds at most one live object.
		Destroy();

		Name = "";
		Prefab = null;
		Object = null;

		Prefab = Resources.Load(Window.PrefabsPath + "/" + name) as GameObject;
		if(Prefab != null)
		{
			Object = (GameObject)GameObject.Instantiate(Prefab);
			Name = name;
			Object.name = Name;
			RectTransform rt = Object.transform as RectTransform;
			// The root must be a RectTransform; passing false keeps its local layout values under
			// the new parent.
			rt.SetParent(parent, false);
			
			// add WindowInfo component
			WindowInfo info = Object.AddComponent<WindowInfo>();
			info.Window = this;

			return true;
		}
		
		// On a missing prefab, Name is empty and Object is null.
		return false;
	}

	public void Destroy()
	{
		if(Object != null)
		{
			GameObject.Destroy(Object);
		}

		Prefab = null;
		Object = null;
	}

	public void AddOnPopedNotify(OnPopedNotify pn)
	{
		if(_onPopedNotify == null)
		{
			_onPopedNotify = new List<OnPopedNotify>();
		}
		_onPopedNotify.Add(pn);
	}

	public void RemoveOnPopedNotify(OnPopedNotify pn)
	{
		if(_onPopedNotify != null)
		{
			_onPopedNotify.Remove(pn);
		}
	}

	public void OnPushed()
	{

	}

	public void OnPoped(string PopType)
	{
		if(_onPopedNotify != null)
		{
			// Listeners must not add or remove listeners while this loop runs, since the list is
			// being enumerated.
			foreach(OnPopedNotify pn in _onPopedNotify)
			{
				pn(PopType);
			}
			// Each registration fires at most once; later pops notify nobody until listeners are
			// added again.
			_onPopedNotify = null;
		}
	}
}

/*
 * At Start, fills the UI Text components under this object with strings whose keys are the prefix
 * plus each object's name, unless an ancestor localizer with the same prefix will do it. It takes
 * the prefixed strings from Strings.instance, walks the transform tree to group labels by key,
 * then writes each string into its labels.
 */
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class SimpleGUILocalizer : MonoBehaviour 
{
	void Start () 
	{
		var localizers = new List<SimpleGUILocalizer>(gameObject.GetComponentsInChildren<SimpleGUILocalizer>());
		localizers.AddRange(gameObject.GetComponentsInParent<SimpleGUILocalizer>());
		if (localizers.Count > 0)
		{
			for (int i = 0; i < localizers.Count; i++)
			{
				// IsChildOf is also true for this transform itself, so the equality check is
				// needed, and an ancestor with the same prefix already covers this subtree.
				if (!localizers[i].gameObject.Equals(gameObject) && transform.IsChildOf(localizers[i].transform) && localizers[i].localizationPrefix == localizationPrefix) 
				{
					return;
				}
			}
		}

		Dictionary<string, string> localizedStrings = Strings.instance.getAllWithPrefix(localizationPrefix);
		Dictionary<string, List<UnityEngine.UI.Text>> labelsToLocalize = new Dictionary<string, List<UnityEngine.UI.Text>>();
		findLabelsWithNames(gameObject.transform, new List<string>(localizedStrings.Keys), labelsToLocalize);
		localize(labelsToLocalize, localizedStrings);
	}

	void findLabelsWithNames(Transform t, List<string> keys, Dictionary<string, List<UnityEngine.UI.Text>> labels)
	{
		// For example, prefix "menu_" and object "Play" give the key "menu_Play".
		string currentItemKey = localizationPrefix + t.gameObject.name;
		if (keys.Contains(currentItemKey)) 
		{
			var currentItemLabel = t.GetComponent<UnityEngine.UI.Text>();
			if(currentItemLabel != null)
			{
				if (!labels.ContainsKey(currentItemKey))
				{
					List<UnityEngine.UI.Text> labelList = new List<UnityEngine.UI.Text>();
					labelList.Add(currentItemLabel);
					labels.Add(currentItemKey, labelList);
				}
				else
				{
					labels[currentItemKey].Add(currentItemLabel);
				}
			}
		}
		// Depth-first over the whole subtree, so objects sharing a name all land under one key.
		for (int i = 0; i < t.childCount; i++) 
		{
			findLabelsWithNames(t.GetChild(i), keys, labels);
		}
	}
	
	void localize(Dictionary<string, List<UnityEngine.UI.Text>> labels, Dictionary<string, string> strings)
	{
		foreach (var str in strings) 
		{
			List<UnityEngine.UI.Text> labelList;
			// Strings with no matching label are skipped.
			if(labels.TryGetValue(str.Key, out labelList))
			{
				foreach (var label in labelList) 
				{
					label.text = str.Value;
				}	
			}
		}
	}
	
	public string localizationPrefix;
}

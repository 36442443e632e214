/*
 * Static bridge between the shop and the player profile: it reads and subtracts resources through
 * Profile.instance and rebroadcasts the profile's resource changes as a parameterless event. init
 * needs Profile.instance to exist.
 */
using System;
using UnityEngine;

public static class SimpleInventory
{
	public static Action OnResourcesChange;

	public static void init()
	{
		Profile.instance.OnResourcesChange += OnProfileResourcesChange;
	}

	static void OnProfileResourcesChange(Profile profile, ResourceKind kind, int delta)
	{
		// Copying the delegate first means the null check and the call use the same subscriber
		// list.
		Action evt = OnResourcesChange;
		if (evt != null)
		{
			evt();
		}
	}

	public static ResourceCount getCountOfResource(ResourceKind kind)
	{
		return new ResourceCount(kind, Profile.instance.GetResource(kind));
	}

	public static void substractResource(ResourceCount price)
	{
		Profile.instance.SubstractResource(price);
	}
}

/*
 * Reads Unity's reachability: online means any network, and wifi means reachable via local area
 * network.
 */
using UnityEngine;

public static class Reachability
{
	public static bool isOnline()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static bool isWifi()
	{
		return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
	}
}

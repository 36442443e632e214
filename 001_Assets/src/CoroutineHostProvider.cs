/*
 * A shared slot for a MonoBehaviour to run coroutines on; null until assigned.
 */
using UnityEngine;

public static class CoroutineHostProvider
{
	public static MonoBehaviour defaultCoroutineHost;
}

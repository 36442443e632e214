/*
 * Registers itself as the default coroutine host on Awake. updateFinished logs, then loads the App
 * scene additively, so this scene stays loaded.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Debug = UnityEngine.Debug;

public class PreloadCms : MonoBehaviour
{
	private void Awake()
	{
		CoroutineHostProvider.defaultCoroutineHost = this;
	}
	public void updateFinished()
	{
		Debug.Log("CMS FILES PRELOADED");
		SceneManager.LoadScene("App", LoadSceneMode.Additive);
	}
}

/*
 * Shows either the login window or the friend window depending on the Facebook login state. It
 * makes that choice again when a Login event arrives while enabled.
 */
using UnityEngine;

public class FacebookWindow : MonoBehaviour
{
	public GameObject loginWindow;
	public GameObject friendWindow;

	private void OnEnable()
	{
		FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.Login, OnFBLoggin);
		// Outside MainMenuScene, a logged-out user leaves both windows as they are.
		if (!App.fbEngine.isLoggedIn() && Application.loadedLevelName != "MainMenuScene")
			return;
		
		if (App.fbEngine.isLoggedIn())
		{
			loginWindow.SetActive(false);
			friendWindow.SetActive(true);
		}
		else
		{
			friendWindow.SetActive(false);
			loginWindow.SetActive(true);
		}
	}

	private void OnDisable()
	{
		FBEngine.dispatcher.removeEventListener(FBEngine.FBEvents.Login, OnFBLoggin);
	}

	private void OnFBLoggin()
	{
		OnEnable ();
	}
}

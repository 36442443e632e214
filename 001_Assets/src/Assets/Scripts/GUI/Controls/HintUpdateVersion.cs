/*
 * Opens the app's store page and then quits the application.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class HintUpdateVersion : MonoBehaviour 
{
	public void GoToStore()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.pelvivex.Beardmens");
		Application.Quit();
	}
}

/*
 * Navigation handlers. GoToWindow closes the window this component sits on and pushes the named
 * one. GoToScene pushes a scene. ReturnToMap pushes the Menu scene and, once it is loaded,
 * replaces the City window with a map window.
 */
using UnityEngine;

public class NavigationController : MonoBehaviour {
	public void GoToWindow(string WindowName)
	{
		WindowManager.PopWindow (this.gameObject, Window.PopTypeClose);
		App.instance.windowManager.PushWindow (WindowName);
	}
	public void GoToScene(string SceneName)
	{
		App.instance.windowManager.PushScene(SceneName);
	}
	
	public void ReturnToMap()
	{
		App.instance.windowManager.PushScene ("Menu", name => 
		{
			// Raid games use "Map" followed by the game type; every other game uses "Map" followed
			// by the episode.
			if(Profile.instance.GameType == BattlefieldType.Raid) returnOnWindow("Map" + Profile.instance.GameType);
			else returnOnWindow("Map" + Profile.instance.Episode);				
		});
	}

	private void returnOnWindow(string name)
	{
		// Expects a City object to exist in the loaded scene.
		City city = FindObjectOfType(typeof(City)) as City;
		WindowManager.PopWindow(city.gameObject, Window.PopTypeClose);
		App.instance.windowManager.PushWindow(name);
		Debug.Log("NavigationManager.ReturnToWindow");
	}
}

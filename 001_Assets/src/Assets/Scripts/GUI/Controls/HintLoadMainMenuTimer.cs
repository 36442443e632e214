/*
 * Counts down from 10 to 0 once a second, then hides the hint; whenever the hint raises OnHide,
 * the window manager returns to the map.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HintLoadMainMenuTimer : MonoBehaviour
{
	public Text timer;
	
	void Start()
	{
		Hint.instance.OnHide += LoadMainMenu;
		StartCoroutine(Timer());
	}
	
	void LoadMainMenu()
	{
		App.instance.windowManager.ReturnToMap();
	}
	
	IEnumerator Timer()
	{
		int i = 10;
		while(i >= 0)
		{
			timer.text = i.ToString();
			
			yield return new WaitForSeconds(1);
			
			--i;
		}
		Hint.instance.Hide();
	}
	
	void OnDestroy()
	{
		Hint.instance.OnHide -= LoadMainMenu;
	}
}

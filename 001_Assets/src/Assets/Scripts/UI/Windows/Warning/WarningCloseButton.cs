/*
 * Raises OnPress with itself when its collider receives a mouse down.
 */
using UnityEngine;

public class WarningCloseButton : MonoBehaviour {

	public event WarningCloseButtonEventHandler OnPress;
	
	void OnMouseDown(){

		if(OnPress != null){
			OnPress(this);
		}
	}
}

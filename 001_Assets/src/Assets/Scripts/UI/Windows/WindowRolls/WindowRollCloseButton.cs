/*
 * Raises OnPress on mouse down, but only once IsInteractable has been set, since Awake clears it.
 */
using UnityEngine;

public class WindowRollCloseButton : MonoBehaviour {

    public bool IsInteractable { get; set; }

    public event WindowRollCloseButtonEventHandler OnPress;

    void Awake()
    {
        IsInteractable = false;
    }
	
	void OnMouseDown(){
		if (OnPress != null && IsInteractable)
        {
			OnPress(this);
		}
	}
}

/*
 * Holds the lit and unlit images for one WaitingCounter ring segment.
 */
using UnityEngine;

public class WaitingCounterItem : MonoBehaviour {

    public GameObject offImage;
    public GameObject onImage;
	
	void Start () {
		
	}
	
}

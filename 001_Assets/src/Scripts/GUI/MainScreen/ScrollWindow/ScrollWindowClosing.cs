using UnityEngine;

public class ScrollWindowClosing : MonoBehaviour {
	/// <summary>
	/// Id of the window closing info
	/// </summary>
	public int id = 0;
	public ScrollWindowCutting cutting;
	// Use this for initialization
	void Start () {
	
	}
	
}

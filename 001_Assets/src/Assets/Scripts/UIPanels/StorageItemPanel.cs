/*
 * Holds only title and description text references; Start does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorageItemPanel : MonoBehaviour {
	public Text title;
	public Text description;

	void Start() {

	}
}

/*
 * Sets the assigned Text once in Start: "ru" picks rus, "uk" picks uk, and any other language code
 * falls back to eng.
 */
using UnityEngine;

public class UnsourceLocalization : MonoBehaviour {
	[SerializeField]
	private string eng;
	[SerializeField]
	private string rus;
	[SerializeField]
	private string uk;

	public UnityEngine.UI.Text instanceText;

	private void Start () {
		switch (Language.getCurrentLanguageCode ()) {
		case "ru":
			instanceText.text = rus;
			break;
		case "uk":
			instanceText.text = uk;
			break;
		default:
			instanceText.text = eng;
			break;
		}
	}
}

/*
 * Shows a localized warning and forwards its button press to OnButtonClick subscribers, which are
 * cleared when the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CancelHeroWarningInfo : MonoBehaviour
{
	public Text warningText;

	public delegate void CancelHeroDel();
	public event CancelHeroDel OnButtonClick;

	void Start()
	{
		warningText.text = Strings.instance ["FireHighRarityHero"];
	}

	public void ButtonPressed()
	{
		if (OnButtonClick != null) {
			OnButtonClick();
		}
	}

	void OnDestroy()
	{
		OnButtonClick = null;
	}
}

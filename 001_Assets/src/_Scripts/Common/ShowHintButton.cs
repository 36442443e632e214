/*
 * Opens the configured hint and can freeze time until it hides. The key "TrainCapacityHint" is
 * ignored.
 */
using UnityEngine;

public class ShowHintButton : MonoBehaviour
{
	public string hintKey;
	public bool pauseGame;

	public void OnButtonClick()
	{
		if (hintKey == "TrainCapacityHint") {
			return;
		}
		if (pauseGame) {
			Time.timeScale = 0;
		}
		Hint.instance.OnHide += OnHintHide;
		Hint.instance.Show (hintKey);
	}

	void OnHintHide()
	{
		if (pauseGame) {
			Time.timeScale = 1;
		}
		// The handler unsubscribes itself, so each click's subscription runs once.
		Hint.instance.OnHide -= OnHintHide;
	}
}

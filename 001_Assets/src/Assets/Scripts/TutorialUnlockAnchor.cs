/*
 * Final tutorial step. During the tutorial, Start hides the back and pause buttons. Show clears
 * the fade and tutorial button, unlocks the local turn timer and completes at once. In skip mode,
 * the first AutoAction makes the local player win at double speed.
 */
using UnityEngine;

public class TutorialUnlockAnchor : TutorialAnchor {

	public GameObject backButton;
	public GameObject pauseButton;

	protected override void Start() {
		base.Start();
		if (Tutorial.inProgress) {
			backButton.SetActive(false);
			pauseButton.SetActive(false);
		}
	}

	public override void Show() {
		if (_shown) return;
		base.Show();
		Tutorial.instance.HideFade();
		Tutorial.instance.fade.SetActive(false);
		Tutorial.instance.button.SetActive(false);
		LocalServer server = FindObjectOfType(typeof(LocalServer)) as LocalServer;
		if (server != null) server.unlockTurnTimer();
		ButtonAction();
		if (Tutorial.skipMode) AutoAction();
	}

	public override void AutoAction () {
		Tutorial.instance.button.SetActive(true);
		// gameSkipped makes the forced win happen once; later calls only re-show the button.
		if (Tutorial.gameSkipped) return;
		Tutorial.gameSkipped = true;
		LocalServer server = FindObjectOfType(typeof(LocalServer)) as LocalServer;
		if (server != null) {
			server.winLocalPlayer();
			Time.timeScale = 2;
		}
	}
}

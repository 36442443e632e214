/*
 * Step that finishes on its own: once shown, Update calls ButtonAction as soon as the first
 * warrior button's enabled visual is active.
 */
using UnityEngine;

public class TutorialPathAnchor : TutorialAnchor {

	private WarriorButton warriorButton;

	public override void Show() {
		if (_shown) return;
		base.Show();
		warriorButton = GameUI.instance.playerControls1.getWarriorButtons()[0].GetComponent<WarriorButton>();
	}

	private void Update() {
		if (warriorButton != null && _shown && warriorButton.enabledButton.activeSelf) ButtonAction();
	}

	public override void AutoAction () {
		Invoke("ButtonAction", 1f);
	}
}

/*
 * Tutorial step that clicks playerControls1's first warrior button, then calls FireOnSelect.
 */
using UnityEngine;

public class TutorialUnitButtonAnchor : TutorialAnchor {

	protected override void ButtonAction() {
		// Needs at least one warrior button, since an empty collection throws on index 0.
		WarriorButton warriorButton = GameUI.instance.playerControls1.getWarriorButtons()[0].GetComponent<WarriorButton>();
		warriorButton.OnUnitClick(warriorButton);
		FireOnSelect();
	}
}

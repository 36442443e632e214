/*
 * Shows one of two icon objects, iconOn when the state is true and iconOff otherwise; SwitchIconTo
 * makes the same call.
 */
using UnityEngine;

public class SettingsSwitchableElement: MonoBehaviour {
		public GameObject iconOn;
		public GameObject iconOff;

		public void SwitchIconTo (bool switchOn) {
				ShowState (switchOn);
		}

		public void ShowState (bool stateOn) {
				iconOn.SetActive (stateOn);
				iconOff.SetActive (!stateOn);
		}
}

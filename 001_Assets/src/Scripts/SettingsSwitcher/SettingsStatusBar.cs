/*
 * Persists a status-bar toggle in PlayerPrefs and mirrors it on the on/off icons from
 * SettingsSwitchableElement, while the status bar object itself is deactivated on Start and on
 * every switch.
 */
using UnityEngine;

public class SettingsStatusBar: SettingsSwitchableElement {
		private const string KEY_IS_STATUSBAR_HIDDEN = "sndKey_isStatusBarHidden";
		
		private bool _isStatusBarHidden {
				// A missing key reads as 0, so the default state is hidden.
				get { return PlayerPrefs.GetInt (KEY_IS_STATUSBAR_HIDDEN) == 0; }
		}

		private void Start () {
				UpdateStatusBar ();
		}

		public void Switch () {
				// Stores 0 when the bar was shown and 1 when it was hidden, so each call flips the
				// property.
				PlayerPrefs.SetInt (KEY_IS_STATUSBAR_HIDDEN, !_isStatusBarHidden ? 0 : 1);
				
				UpdateStatusBar ();
				SwitchIconTo (_isStatusBarHidden);
		}

		public void ShowState () {
				ShowState (_isStatusBarHidden);
		}

		private void UpdateStatusBar () {
				// больше не показываем статус бар
				gameObject.SetActive (false);
		}
}

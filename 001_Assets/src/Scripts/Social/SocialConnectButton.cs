/*
 * Login/logout toggle for SocialManager that dims itself to half alpha while logged in and shows
 * full alpha otherwise. Login and logout events refresh it only while it is enabled. When offline,
 * a click shows the disconnect panel of the scene's SocialButton and leaves the session unchanged.
 */
using UnityEngine;
using UnityEngine.UI;


public class SocialConnectButton: MonoBehaviour {
	private Image image;
		private Button button;

		private void Start () {
			image = GetComponent<Image>();
			button = GetComponent<Button>();
				UpdateButton();
		}

		private void OnEnable () {
				SocialManager.instance.OnLogin += Login;
				SocialManager.instance.OnLogout += Logout;
		}

		private void OnDisable () {
				SocialManager.instance.OnLogin -= Login;
				SocialManager.instance.OnLogout -= Logout;
		}

		private void Login () {
				UpdateButton();
		}

		private void Logout () {
				UpdateButton();
		}

		public void OnButtonClick () {
				if (!Reachability.isOnline()) {
						FindObjectOfType<SocialButton>().ShowDisconnectPanel();
				} else {
						if (SocialManager.instance.IsLoggedIn) {
			    			SocialManager.instance.Logout();
						} else {
								SocialManager.instance.Login();
						}
		    }
		}

		private void UpdateButton() {
			var c = image.color;
			c.a = SocialManager.instance.IsLoggedIn ? 0.5f : 1.0f;
			image.color = c;
		}
	}

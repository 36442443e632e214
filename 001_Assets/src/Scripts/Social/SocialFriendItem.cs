/*
 * Selectable friend row that shows a name and a remote picture, with the default picture until the
 * download finishes. Setting IsSelected always fires ChangeSelection, even when the value is
 * unchanged, and then tints the background.
 */
using System;
using UnityEngine;

using UnityEngine.UI;


public class SocialFriendItem: MonoBehaviour {
		private bool _isSelected = false;

		/// <summary>
		/// Starts as an empty delegate so it can be invoked before anyone subscribes.
		/// </summary>
		public System.Action ChangeSelection = delegate() {};
		
		[SerializeField] private Image icon;
		[SerializeField] private Text nameText;
		[SerializeField] private Image back;
		[SerializeField] private Sprite defaultUserPick;

		public BasicUserData UserData {
				get;
				private set;
		}
		
		public Transform TransformComponent {
				get;
				private set;
		}

		public bool IsSelected {
				get {
						return _isSelected;
				}
				set {
						_isSelected = value;
						ChangeSelection();

						if (_isSelected) {
								// Selected rows use color (184, 255, 214)/255; unselected rows are
								// white.
								back.color = new Color (184.0f / 255.0f, 1.0f, 214.0f / 255.0f);
						} else {
								back.color = new Color (1.0f, 1.0f, 1.0f);
						}
				}
		}

		private void Awake () {
				TransformComponent = GetComponent<Transform> ();
		}

		private void Start () {
				// Fires ChangeSelection once on Start, so listeners get a callback for each new
				// row.
				IsSelected = false;
		}

		public void Setup (BasicUserData userdata) {
				UserData = userdata;
				nameText.text = UserData.getName();

				icon.sprite = defaultUserPick;
				StartCoroutine(UserpicHelper.showRemoteImage(icon, userdata.getPictureUrl(), null));
		}

		public void OnButtonClicked() {
				IsSelected = !IsSelected;
		}
}

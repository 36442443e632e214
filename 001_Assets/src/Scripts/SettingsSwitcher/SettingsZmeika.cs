/*
 * Toggles an animated settings panel, showing the fade and mask objects and disabling the other
 * GraphicRaycasters above it while it is open. Opening starts a ray through RaycastManager, and
 * Update keeps that ray at the mouse position. The ray's callback closes the panel when a press
 * hits no collider. Start must run before Move, because Move reads the animator that Start caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsZmeika: MonoBehaviour {
		public bool isActive = false;
		public GameObject fade;
		public GameObject mask;

		/// <summary>
		/// Id that RaycastManager returns for the ray started on open; it is used to move the ray
		/// each frame and to stop it on close.
		/// </summary>
		private string CurrentRayId;
		
		private Animator _animator;

		private void Start () {
				_animator = GetComponent<Animator> ();

				SortZmeikaMeshes();
		}

		/// <summary>
		/// On touch devices only a first touch in the Moved or Stationary phase counts, so a touch
		/// that is just beginning does not close the panel; on other platforms a left-button press
		/// in this frame counts. A null collider means the ray hit nothing.
		/// </summary>
		private void OnZmeikaRaycast(Collider2D collider, object additionalData) {
				// маска для нажатий не на зимейку
				if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.IPhonePlayer)) {
						bool isTouched = (Input.touchCount >= 1);

						if (isTouched) {
								if ((Input.GetTouch(0).phase == TouchPhase.Moved) || (Input.GetTouch(0).phase == TouchPhase.Stationary)) {
										if (!collider) {
												Move();
										}
								}
						}
				} else {
						if (Input.GetMouseButtonDown (0)) {
								if (!collider) {
										Move();
								}
						}
				}
		}

		public void Move () {
				// переключаем состояние
				bool newState = !_animator.GetBool("open");
				isActive = newState;

				if (isActive) {
					CurrentRayId = RaycastManager.instance.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), null, false, OnZmeikaRaycast);
				} else {
					RaycastManager.instance.StopRaycast(CurrentRayId);
				}
				
				_animator.SetBool ("open", newState);
				
				// показываем или убираем маску
				EnableMaskAndFade (newState);

				// выключаем grapicraycasters
				DisableOtherGraphicRaycasters(newState);
		}

		private void EnableMaskAndFade (bool active) {
				fade.SetActive(active);
				mask.SetActive (active);
		}
		
		private void DisableOtherGraphicRaycasters(bool disable) {
				// перебираем все GraphicRaycaster, кроме своего, более лучшего способа не придумал
				GraphicRaycaster[] canRays = GetComponentsInParent<GraphicRaycaster>();
				for (int i = 0; i < canRays.Length; i++) {
						// Raycasters are skipped by object name, so a parent with the same name as
						// this object also stays enabled.
						if (canRays[i].gameObject.name != gameObject.name) {
								canRays[i].enabled = !disable;
						}
				}
		}
		
		private void SortZmeikaMeshes() {
			SkinnedMeshRenderer[] sm = GetComponentsInChildren<SkinnedMeshRenderer>();
			for (int i = 0; i < sm.Length; i++) {
				// Skinned meshes draw at order 100 and plain meshes at 102, so plain meshes render
				// above skinned ones in the same sorting layer.
				sm[i].sortingOrder = 100;
			}
			
			MeshRenderer[] mr = GetComponentsInChildren<MeshRenderer>();
			for (int i = 0; i < mr.Length; i++) {
				mr[i].sortingOrder = 102;
			}
		}
		
		private void Update () {
				// Keeps the stored ray following the mouse every frame.
				RaycastManager.instance.UpdateRayPosition(CurrentRayId, Input.mousePosition);
		}
}

/*
 * A Text that follows a Transform's world position plus Offset. It is moved either each frame in
 * Update or by a coroutine, depending on the UpdateMode passed to SetAnchor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
	public class FloatingLabel : Text
	{
		// access this to offset the position of the label.
		public Vector2 Offset = Vector2.zero;

		// internal tracking stuff.
		private Transform _anchor;
		UpdateMode mode;
		Coroutine trackRoutine;

		// property to allow dynamic updates to transform.
		public Transform anchor
		{
			get { return _anchor; }
			private set {
				_anchor = value;
				if (mode == UpdateMode.coroutine) {
					ResetTrack ();
				}
			}
		}

		public void SetAnchor(Transform anchor, UpdateMode mode) {
			// The mode is stored before the anchor so that the anchor setter already sees it. In
			// coroutine mode tracking restarts twice, but each restart stops the previous
			// coroutine.
			this.mode = mode;
			this.anchor = anchor;
			// In monoUpdate mode the coroutine started here ends at once, because its loop checks
			// the mode.
			ResetTrack ();
		}

		protected override void Start () {
			base.Start ();
		}

		void ResetTrack() {
			if (trackRoutine != null) {
				StopCoroutine (trackRoutine);
			}
			trackRoutine = StartCoroutine (trackTheAnchor ());
		}

		void Update() {
			if (mode == UpdateMode.monoUpdate) {
				if (_anchor) {
					transform.position = _anchor.position + (Vector3)Offset;
				}
			}
		}

		IEnumerator trackTheAnchor() {
			// Ends when the mode changes or the anchor is destroyed; Offset becomes a Vector3 with
			// a z of 0.
			while (mode == UpdateMode.coroutine && _anchor) {
				transform.position = _anchor.position + (Vector3)Offset;
				yield return null;
			}
		}
	}
}

/*
 * Tutorial step on a scroll window. Show moves the scroll image to the Tutorial layer in front,
 * greys and disables the navigation buttons, and pulls the tutorial button to depth -500. Hide
 * sets that depth to -1510. Swiping stops hints, and closing the window fires select. Update
 * schedules a hint after repeated taps and drives the finger stroke animation on press and
 * release.
 */
using UnityEngine;

public class TutorialRollAnchor : TutorialAnchor {

	public ScrollWindow scrollWindow;
	public SpriteRenderer scrollImage;
	public GameObject lightImage;

	private TutorialAnimation fingerAnimation;

	private bool canShowHint = true;
	/// <summary>
	/// Starts at 1, so the third release reaches 4 and schedules the hint; after the reset to 0,
	/// every fourth release does.
	/// </summary>
	private int clickCounter = 1;

	protected virtual void Start() {
		base.Start();
		scrollWindow.OnSwipe += OnScrollWindowSwipe;
		scrollWindow.OnClose += OnScrollWindowClose;
		lightImage.SetActive(false);
	}

	protected override void OnDestroy() {
		// Hide is guarded by _shown, so destroying an unshown anchor only unsubscribes.
		Hide();

		scrollWindow.OnSwipe -= OnScrollWindowSwipe;
		scrollWindow.OnClose -= OnScrollWindowClose;

		base.OnDestroy();
	}

	private void OnScrollWindowSwipe() {
		canShowHint = false;
		CancelInvoke("ShowHint");
	}

	private void OnScrollWindowClose() {
		CancelInvoke("ShowHint");
		FireOnSelect();
	}

	public override void Show() {
		if (_shown) return;
		base.Show();
		if (!Tutorial.skipMode) Tutorial.instance.button.transform.localPosition = new Vector3(Tutorial.instance.button.transform.localPosition.x, Tutorial.instance.button.transform.localPosition.y, -500);
		scrollImage.gameObject.layer = LayerMask.NameToLayer("Tutorial");
		scrollImage.sortingOrder = 15;
		lightImage.SetActive(true);
		NavigationButton[] navButtons = FindObjectsOfType<NavigationButton> ();
		foreach (NavigationButton navButton in navButtons) {
			BoxCollider2D bx = navButton.gameObject.GetComponent<BoxCollider2D> ();
			bx.enabled = false;
			SpriteRenderer[] sps = navButton.gameObject.GetComponentsInChildren<SpriteRenderer> (true);
			foreach (SpriteRenderer sp in sps) {
				sp.gameObject.layer = LayerMask.NameToLayer ("Tutorial");
				// Grey tint at 60% marks the disabled buttons.
				sp.color = new Color (0.6f, 0.6f, 0.6f, 1f);
			}
		}
	}

	public override void Hide() {
		if (!_shown) return;
		Tutorial.instance.button.transform.localPosition = new Vector3(Tutorial.instance.button.transform.localPosition.x, Tutorial.instance.button.transform.localPosition.y, -1510);
		base.Hide();
	}

	private void Update() {
		if (canShowHint && Input.GetMouseButtonUp(0)) {
			clickCounter++;
			if (clickCounter == 4) {
				clickCounter = 0;
				Invoke("ShowHint", 0.5f);
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			// Looked up lazily and cached once found.
			if (fingerAnimation == null) fingerAnimation = FindObjectOfType(typeof(TutorialAnimation)) as TutorialAnimation;
			if (fingerAnimation != null) fingerAnimation.StartStroke();
		}
		if (Input.GetMouseButtonUp(0)) {
			if (fingerAnimation != null) fingerAnimation.StopStroke();
		}
	}

	private void ShowHint() {
		Hint.instance.Show("TutorialRollHint");
	}

	public override void AutoAction () {
		Invoke("ButtonAction", 2f);
	}

	protected override void ButtonAction() {
		CancelInvoke("ShowHint");
		FireOnSelect();
		scrollWindow.RollClose();
	}
}

/*
 * Tutorial step that teaches a long press on a hero or unit item. Show spawns the FingerHold
 * prefab in the tutorial container and reveals targetAnimation once the finger's show animation
 * completes. The pointer handlers start and reset a hold timer that Update advances. A hold long
 * enough and close enough to the press point opens the first item's info panel and fires select.
 * Closing that panel fires continue. In skip mode, AutoAction opens the panel after 2 seconds and
 * closes it 2 seconds later.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;

public class TutorialHoldAnchor : TutorialAnchor, IPointerDownHandler, IPointerUpHandler {

	public enum Type {
		Hero = 0,
		Unit
	}

	public Type type;
	public GameObject targetAnimation;

	private TutorialAnimation fingerAnimation;

	private InfoPanel infoPanel;
	private Vector3 downPos;
	private float pressTime;
	private bool pressed;
	/// <summary>
	/// Gates input and Update. Show sets it, and a successful hold clears it, so one Show opens the
	/// panel at most once. It hides the inherited enabled property, so the component itself keeps
	/// running.
	/// </summary>
	private bool enabled;

	protected override void Start() {
		base.Start();
		targetAnimation.SetActive(false);
	}

	public override void Show() {
		if (_shown) return;
		base.Show();
		GameObject animationObject = Instantiate(Resources.Load<GameObject>("Tutorial/FingerHold")) as GameObject;
		animationObject.transform.SetParent(Tutorial.instance.container, false);
		fingerAnimation = animationObject.GetComponentInChildren<TutorialAnimation>(true);
		fingerAnimation.OnShowComplete += FingerAnimationShowComplete;
		fingerAnimation.Show();
		enabled = true;
	}

	private void FingerAnimationShowComplete() {
		targetAnimation.SetActive(true);
	}

	public override void Hide() {
		if (!_shown) return;
		targetAnimation.SetActive(false);
		fingerAnimation.Hide();
		// Unsubscribing before dropping the reference stops a late show completion from
		// re-enabling the target.
		fingerAnimation.OnShowComplete -= FingerAnimationShowComplete;
		fingerAnimation = null;
		base.Hide();
	}

	public void OnPointerDown(PointerEventData eventData) {
		if (Tutorial.skipMode) return;
		if (!enabled) return;
		pressed = true;
		downPos = Input.mousePosition;
		pressTime = 0;
	}

	public void OnPointerUp(PointerEventData eventData) {
		if (Tutorial.skipMode) return;
		if (!enabled) return;
		pressed = false;
		pressTime = 0;
	}

	private void Update() {
		if (!enabled) return;
		if (!pressed) return;
		pressTime += Time.deltaTime;
		// Distance is measured in screen pixels from the press point. If the pointer drifts away,
		// the timer keeps running, and the panel opens as soon as it returns within range while
		// still pressed.
		if (pressTime >= InfoPanelsManager.descriptionHoldTime && Vector3.Distance(downPos, Input.mousePosition) < InfoPanelsManager.descriptionHoldDistance) {
			pressed = false;
			enabled = false;
			ShowInfoPanel();
		}
	}

	private void ShowInfoPanel() {
		if (type == Type.Hero) {
			AssaultWindowContent assaultWindow = FindObjectOfType(typeof(AssaultWindowContent)) as AssaultWindowContent;
			// The panel is anchored to the first hero item's container and shows that item's hero.
			infoPanel = InfoPanelsManager.instance.ShowInfoPanel("HeroInfoPanel", assaultWindow.heroItems[0].GetComponent<HeroesHeroItem>().container.transform, false, true);
			infoPanel.GetComponent<HeroInfoPanel>().hero = assaultWindow.heroItems[0].GetComponent<HeroesHeroItem>().hero;
			infoPanel.OnClose += InfoPanelOnClose;
		} else {
			AssaultWindowUnitsContent assaultWindow = FindObjectOfType(typeof(AssaultWindowUnitsContent)) as AssaultWindowUnitsContent;
			infoPanel = InfoPanelsManager.instance.ShowInfoPanel("UnitInfoPanel", assaultWindow.unitItems[0].container, false, true);
			infoPanel.GetComponent<UnitInfoPanel>().unit = assaultWindow.unitItems[0].unit;
			infoPanel.OnClose += InfoPanelOnClose;
		}
		FireOnSelect();
	}

	private void HideInfoPanel() {
		if (infoPanel != null) infoPanel.Close();
	}

	private void InfoPanelOnClose(InfoPanel panel) {
		// Unsubscribed first, so only the first close continues the tutorial.
		infoPanel.OnClose -= InfoPanelOnClose;
		FireOnContinue();
	}


	public override void AutoAction () {
		Invoke("ButtonAction", 2f);
	}

	protected override void ButtonAction() {
		CancelInvoke("ShowHint");
		FireOnSelect();
		ShowInfoPanel();
		// Closing the panel raises OnClose, which reaches InfoPanelOnClose and continues the
		// tutorial.
		Invoke("HideInfoPanel", 2f);
	}
}

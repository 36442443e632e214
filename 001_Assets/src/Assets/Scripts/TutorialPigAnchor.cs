/*
 * Step that spawns the ButtonPig prefab in pigAnimationContainer and lifts the button above the
 * tutorial fade. It does this with an added Canvas using override sorting order 10. Hide plays the
 * pig's hide and removes that Canvas.
 */
using UnityEngine;

public class TutorialPigAnchor : TutorialAnchor {

	public Transform pigAnimationContainer;
	public GameObject button;

	private TutorialPigAnimation pigAnimation;
	private Canvas buttonCanvas;

	public override void Show() {
		if (_shown) return;
		base.Show();
		GameObject animationObject = Instantiate(Resources.Load<GameObject>("Tutorial/ButtonPig")) as GameObject;
		animationObject.transform.SetParent(pigAnimationContainer, false);
		pigAnimation = animationObject.GetComponentInChildren<TutorialPigAnimation>(true);
		pigAnimation.Show();
		buttonCanvas = button.AddComponent<Canvas>();
		buttonCanvas.overrideSorting = true;
		buttonCanvas.sortingOrder = 10;
	}

	public override void Hide() {
		if (!_shown) return;
		pigAnimation.Hide();
		pigAnimation = null;
		Destroy(buttonCanvas);
		base.Hide();
	}

}

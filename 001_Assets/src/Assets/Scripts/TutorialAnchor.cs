/*
 * Base of the tutorial's steps. An anchor registers with Tutorial.instance on Start and
 * unregisters when destroyed. The tutorial calls Show when the anchor's chapter comes, which plays
 * the anchor's child animations and turns on the shared fade and button. A click reaches
 * ButtonAction, which by default raises OnSelect; the tutorial then hides this anchor and moves to
 * the next chapter.
 */
using UnityEngine;

// A tutorial step on a screen: shown by the tutorial when its chapter comes, with its own animations (its children), done
// when the player selects it.
public abstract class TutorialAnchor : MonoBehaviour
{
	public delegate void EventHandler(TutorialAnchor anchor);

	public event EventHandler OnSelect;
	public event EventHandler OnContinue;

	protected bool _shown;

	protected virtual void Start()
	{
		if (Tutorial.instance != null) Tutorial.instance.Add(this);
	}

	protected virtual void OnDestroy()
	{
		// A shown anchor hides first, so destroying it does not leave the fade and button on.
		if (_shown) Hide();
		if (Tutorial.instance != null) Tutorial.instance.Remove(this);
	}

	public virtual void Show()
	{
		_shown = true;
		foreach (TutorialAnimation animation in GetComponentsInChildren<TutorialAnimation>(true)) animation.Show();
		if (Tutorial.instance == null) return;
		Tutorial.instance.ShowFade();
		Tutorial.instance.button.SetActive(true);
	}

	public virtual void Hide()
	{
		_shown = false;
		foreach (TutorialAnimation animation in GetComponentsInChildren<TutorialAnimation>(true)) animation.Hide();
		if (Tutorial.instance == null) return;
		Tutorial.instance.HideFade();
		Tutorial.instance.button.SetActive(false);
	}

	public void OnButtonClick()
	{
		ButtonAction();
	}

	public virtual void AutoAction()
	{
		// Runs the same action as a button click; a subclass can override either.
		ButtonAction();
	}

	protected virtual void ButtonAction()
	{
		FireOnSelect();
	}

	protected void FireOnSelect()
	{
		if (OnSelect != null) OnSelect(this);
	}

	protected void FireOnContinue()
	{
		if (OnContinue != null) OnContinue(this);
	}
}

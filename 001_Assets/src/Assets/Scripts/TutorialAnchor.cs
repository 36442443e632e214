using UnityEngine;

// A tutorial step on a screen: shown while the tutorial is in progress, done when the player selects it.
public abstract class TutorialAnchor : MonoBehaviour
{
	public delegate void EventHandler(TutorialAnchor anchor);

	public event EventHandler OnSelect;
	public event EventHandler OnContinue;

	protected bool _shown;

	protected virtual void Start()
	{
		if (Tutorial.inProgress) Show();
	}

	protected virtual void OnDestroy()
	{
		if (_shown) Hide();
	}

	public virtual void Show()
	{
		_shown = true;
		if (Tutorial.instance == null) return;
		Tutorial.instance.ShowFade();
		Tutorial.instance.button.SetActive(true);
	}

	public virtual void Hide()
	{
		_shown = false;
		if (Tutorial.instance == null) return;
		Tutorial.instance.HideFade();
		Tutorial.instance.button.SetActive(false);
	}

	public virtual void AutoAction()
	{
		ButtonAction();
	}

	protected virtual void ButtonAction()
	{
		FireOnSelect();
	}

	protected void FireOnSelect()
	{
		if (Tutorial.instance != null) Tutorial.instance.NextChapter();
		if (OnSelect != null) OnSelect(this);
	}

	protected void FireOnContinue()
	{
		if (OnContinue != null) OnContinue(this);
	}
}

/*
 * Base for tutorial overlays driven by an Animator "Show" bool. Awake hides the object and
 * disables its animator. Show reactivates both, and Hide clears the bool. The ShowStart,
 * ShowComplete, HideStart and HideComplete methods re-raise the matching events. HideComplete also
 * deactivates the object and, if destroyOnHide is set, destroys rootObject or this object.
 */
using UnityEngine;

public class TutorialAnimation : MonoBehaviour {

	public delegate void EventHandler();

	public event EventHandler OnShowStart;
	public event EventHandler OnShowComplete;
	public event EventHandler OnHideStart;
	public event EventHandler OnHideComplete;

	public bool destroyOnHide;
	public GameObject rootObject;

	private Animator animator;

	protected virtual void Awake() {
		animator = gameObject.GetComponent<Animator>();
		// The animator stays off until Show, so no state runs while the overlay is hidden.
		if (animator != null) animator.enabled = false;
		gameObject.SetActive(false);
	}

	public virtual void Show() {
		gameObject.SetActive(true);
		if (animator != null) {
			animator.enabled = true;
			animator.SetBool("Show", true);
		}
	}

	public virtual void Hide() {
		animator.SetBool("Show", false);
	}

	public void ShowStart() {
		if (OnShowStart != null) OnShowStart();
	}

	public void ShowComplete() {
		if (OnShowComplete != null) OnShowComplete();
	}

	public void HideStart() {
		if (OnHideStart != null) OnHideStart();
	}

	public void HideComplete() {
		if (OnHideComplete != null) OnHideComplete();
		if (animator != null) animator.enabled = false;
		gameObject.SetActive(false);

		if (destroyOnHide) {
			// When rootObject is set, the whole wrapper is removed instead of just this object.
			if (rootObject != null) Destroy(rootObject);
			else Destroy(gameObject);
		}
	}


	public void StartStroke() {
		if (animator != null) animator.SetBool("Stroke", true);
	}

	public void StopStroke() {
		if (animator != null) animator.SetBool("Stroke", false);
	}

}

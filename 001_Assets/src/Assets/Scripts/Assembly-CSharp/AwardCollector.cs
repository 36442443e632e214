/*
 * The collector starts inactive with its animator off until Show is called. When the show
 * animation completes, shown is set and the lamp timer starts. From then on the collect button,
 * the lamp timer's completion, or a swipe can call Hide, which runs only once. OnHide is raised
 * after the hide animation completes.
 */
using UnityEngine;

public class AwardCollector : MonoBehaviour
{
	public float showDelay = 5f;

	public Animator animator;

	public AwardCollectorAnimation animation;

	public AwardCollectButton collectButton;

	public AwardCollectorItem[] items;

	public float hideAwardsDelay = 1f;

	public float hideAwardsDelta = 0.75f;

	public LampButton lampButton;

	private bool shown;

	private bool hidden;

	private Vector3 downPos;

	public event AwardCollectorEventHandler OnHide;

	private void Start()
	{
		collectButton.OnPress += OnCollectButtonPress;
		animation.OnShow += OnShowComplete;
		animation.OnHide += OnHideComplete;
		// Passing true includes inactive children in the sorting lift.
		SkinnedMeshRenderer[] componentsInChildren = base.transform.GetComponentsInChildren<SkinnedMeshRenderer>(true);
		foreach (SkinnedMeshRenderer skinnedMeshRenderer in componentsInChildren)
		{
			skinnedMeshRenderer.sortingOrder += 100;
		}
		SpriteRenderer[] componentsInChildren2 = base.transform.GetComponentsInChildren<SpriteRenderer>(true);
		foreach (SpriteRenderer spriteRenderer in componentsInChildren2)
		{
			spriteRenderer.sortingOrder += 100;
		}
		animator.enabled = false;
		// The object deactivates itself right after setup and waits for Show.
		base.gameObject.SetActive(false);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		animator.enabled = true;
	}

	public void Hide()
	{
		if (!hidden)
		{
			hidden = true;
			lampButton.StopTimer();
			animator.Play("Hide");
		}
	}

	private void OnCollectButtonPress(AwardCollectButton button)
	{
		if (shown)
		{
			Hide();
		}
	}

	private void OnShowComplete()
	{
		shown = true;
		lampButton.StartTimer();
		// The lamp timer's completion leads to Hide, which is guarded by the hidden flag.
		lampButton.OnComplete += Hide;
	}

	private void OnHideComplete()
	{
		if (OnHide != null)
		{
			OnHide();
		}
	}

	private void Update()
	{
		if (!shown)
		{
			return;
		}
		// Input is ignored until the show animation has completed.
		if (Input.GetMouseButtonDown(0))
		{
			downPos = Input.mousePosition;
		}
		if (Input.GetMouseButtonUp(0))
		{
			Vector3 mousePosition = Input.mousePosition;
			float swipeDistance = Vector3.Distance(downPos, mousePosition);
			// A release counts as a swipe at one tenth of the screen width or more, e.g. 108
			// pixels on a 1080-wide screen.
			if (swipeDistance >= (float)Screen.width / 10f)
			{
				Hide();
			}
		}
	}
}

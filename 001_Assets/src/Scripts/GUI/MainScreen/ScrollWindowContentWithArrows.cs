/*
 * Adds two paging arrows to scrollable window content, driven by pointer and drag events from the
 * BaseScrollRect. Pressing shows both arrows, and while pressed, page changes enable or disable
 * each end. Release, drag end or a near-stopped scroll hides them. Each arrow action first checks
 * IsWorking, so missing or disabled arrows turn the behaviour off, while the PointerUp and
 * PointerDown callbacks still fire.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollWindowContentWithArrows : ScrollWindowContent 
{
	/// <summary>
	/// Per-axis velocity at or below which the scroll counts as stopped.
	/// </summary>
	protected const float minScrollVelocity = 0.3f;

	public BaseScrollRect scroll;
	[SerializeField] protected ScrollWindowArrow leftOrUpArrow;
	[SerializeField] protected ScrollWindowArrow rightOrDownArrow;
	public System.Action PointerUp { get; set; }
	/// <summary>
	/// Starts as an empty delegate so OnPointerDown can invoke it without a null check.
	/// </summary>
	public System.Action PointerDown = delegate {};
	protected bool isPointerUp;
	protected bool isPointerDown;
	private int pages;
	protected bool isDragging;
	
	protected void OnEnable()
	{
		scroll.PointerUp += OnPointerUp;
		scroll.PointerDown += OnPointerDown;
		scroll.EndDrag += OnEndDrag;
		scroll.BeginDrag += OnBeginDrag;
	}

	protected void OnDisable()
	{
		scroll.PointerUp -= OnPointerUp;
		scroll.PointerDown -= OnPointerDown;
		scroll.EndDrag -= OnEndDrag;
		scroll.BeginDrag -= OnBeginDrag;
	}

	protected void Start()
	{
		isPointerUp = true;
		isPointerDown = false;
	}

	protected void HideArrowsIfScrollStops()
	{
		if (!IsWorking()) 
		{
			return;
		}
		
		bool isScrollStopped = Mathf.Abs(scroll.velocity.x) <= minScrollVelocity &&
		                       Mathf.Abs(scroll.velocity.y) <= minScrollVelocity;

		if (isScrollStopped)
		{
			leftOrUpArrow.HideArrows();
			rightOrDownArrow.HideArrows();
			isPointerUp = false;
		}
	}

	/// <summary>
	/// Pages count from 1: while pressed, page 1 disables the first arrow and page 5 of 5 disables
	/// the second. pages is stored even when the arrows are not working, so OnPointerDown can skip
	/// single-page lists.
	/// </summary>
	protected void ChangeArrowsStatus(int page, int pages)
	{
		this.pages = pages;

		if (!IsWorking()) 
		{
			return;
		}
		
		if (isPointerDown)
		{
			if (page <= 1)
			{
				leftOrUpArrow.Disable();
				rightOrDownArrow.Enable();
			}
			else if (page >= pages)
			{
				leftOrUpArrow.Enable();
				rightOrDownArrow.Disable();
			}
			else
			{
				leftOrUpArrow.Enable();
				rightOrDownArrow.Enable();
			}
		}
	}
	
	/// <summary>
	/// Scrolling is on only when there are more cells than maxCount; otherwise the position resets
	/// to normalized (0, 1).
	/// </summary>
	protected void CheckScrollState(int cellCount, int maxCount)
	{
		scroll.enabled = cellCount > maxCount;
		
		if (!scroll.enabled)
		{
			scroll.normalizedPosition = new Vector2(0f, 1f);
		}
	}

	private void OnPointerUp()
	{
		if (PointerUp != null)
		{
			PointerUp();
		}
		
		if (!IsWorking()) 
		{
			return;
		}
		
		isPointerUp = true;

		bool isScrollStopped = Mathf.Abs(scroll.velocity.x) <= minScrollVelocity &&
		                       Mathf.Abs(scroll.velocity.y) <= minScrollVelocity;

		if (isScrollStopped)
		{
			leftOrUpArrow.HideArrows();
			rightOrDownArrow.HideArrows();
		}
	}

	private void OnPointerDown()
	{
		PointerDown();
		
		// A single page shows no arrows.
		if (!IsWorking() || pages == 1) 
		{
			return;
		}
		
		isPointerDown = true;
		isPointerUp = false;

		leftOrUpArrow.Show();
		rightOrDownArrow.Show();

		SoundManager.instance.playEffect(SoundID.listScroll);
	}

	private void OnEndDrag()
	{
		isDragging = false;
		
		if (!IsWorking()) 
		{
			return;
		}

		// Drag end fades the arrows out at the slow speed.
		leftOrUpArrow.HideArrows(true);
		rightOrDownArrow.HideArrows(true);
	}

	private void OnBeginDrag()
	{
		isDragging = true;
	}

	/// <summary>
	/// False when either arrow is unassigned or its component is disabled.
	/// </summary>
	private bool IsWorking()
	{
		bool hasNoArrows = leftOrUpArrow == null || rightOrDownArrow == null;
		bool isNotWorking = !hasNoArrows && (!leftOrUpArrow.enabled || !rightOrDownArrow.enabled);

		if (hasNoArrows || isNotWorking)
		{
			return false;
		}

		return true;
	}
}

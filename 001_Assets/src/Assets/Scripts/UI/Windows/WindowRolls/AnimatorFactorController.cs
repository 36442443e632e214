using System;
using UnityEngine;
using UnityEngine.EventSystems;


// Lets the player pull a window roll: the pulled part of the roll's width is the factor (0..1) that the
// roll's animation follows; a pull over half the width, or a quick one, is a swipe that closes the roll.
public class AnimatorFactorController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	private const float SwipeFactor = 0.5f;
	private const float SwipeTime = 0.25f;

	public afcFactorEvent OnFreeFactorChange;
	public event Action OnSwipe;

	public bool isDragStarted { get; private set; }
	public bool isCloseInProgress { get; private set; }
	public bool isInitialized { get; private set; }

	private float _width;
	private Vector2 _dragStart;
	private float _dragStartTime;
	private float _factor;

	public void Initialization(WindowRoll roll)
	{
		RectTransform rect = roll.transform as RectTransform;
		// Falls back to half the screen width when the roll has no RectTransform or a zero width,
		// which also keeps OnDrag from dividing by zero.
		_width = rect != null && rect.rect.width > 0f ? rect.rect.width : Screen.width / 2f;
		isCloseInProgress = false;
		isInitialized = true;
	}

	private void OnDisable()
	{
		isDragStarted = false;
		isCloseInProgress = false;
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!isInitialized || isCloseInProgress) return;
		isDragStarted = true;
		_dragStart = eventData.position;
		// Unscaled time, so a paused game can still tell a quick swipe.
		_dragStartTime = Time.unscaledTime;
		_factor = 0f;
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!isDragStarted) return;
		// Direction is ignored: a 300-pixel pull either way on a 600-wide roll gives 0.5.
		_factor = Mathf.Clamp01(Mathf.Abs(eventData.position.x - _dragStart.x) / _width);
		if (OnFreeFactorChange != null) OnFreeFactorChange(_factor);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!isDragStarted) return;
		isDragStarted = false;
		// Quick means under 0.25 s and past a tenth of the width, so a tap is not a swipe.
		bool quick = Time.unscaledTime - _dragStartTime < SwipeTime && _factor > 0.1f;
		if (_factor >= SwipeFactor || quick)
		{
			// Blocks new drags until Initialization or OnDisable clears it.
			isCloseInProgress = true;
			if (OnSwipe != null) OnSwipe();
		}
		else if (OnFreeFactorChange != null)
		{
			// A pull that falls short reports 0 so the roll goes back.
			OnFreeFactorChange(0f);
		}
	}
}

/*
 * Carousel of arena items driven by one value, position, which runs from 0 at the first item to 1
 * at the last. Update turns a drag into a new destPosition and eases toward it. After release it
 * snaps to the nearest item, shows its rating indicator and plays the item animations.
 * UpdatePosition splits position into a segment index, which picks the slotted items, and a
 * fraction, which scrubs the paused animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Karusel : MonoBehaviour
{
	public Animator animator;
	public GameObject[] circles;
	public GameObject[] lines;
	public GameObject[] itemPositions;
	public GameObject[] items;
	public GameObject ratingIndicatorEnabled;
	public GameObject ratingIndicatorDisabled;
	public Animator ratingIndicatorAnimator;
	public Text ratingIndicatorLabel;
	[HideInInspector]
	public int selectedIndex;

	float destPosition;
	float position;
	Vector2 prevPos;
	bool isDrag;
	bool isArranged;
	int prevIndex = -1;
	string animationName = "Karusel";

	void Awake()
	{
		// With speed 0 the clip never advances by itself; UpdatePosition sets its normalized time
		// every frame.
		animator.speed = 0;
		for (int i = 0; i < items.Length; i++) {
			items [i].transform.SetParent (null);
			items [i].SetActive (false);
			KaruselItem item = items [i].GetComponent<KaruselItem> ();
			item.karusel = this;
			item.OnSelect += OnItemSelect;
		}
		ratingIndicatorLabel.text = string.Empty;
	}

	// Use this for initialization
	void Start ()
	{
		Invoke ("UpdateRatingIndicator", 0.1f);
		float maxRatio = 16.0f / 9.0f;
		float minRatio = 4.0f / 3.0f;
		float ratio = (float)Screen.width / (float)Screen.height;
		// 0 on 4:3 and 1 on 16:9, clamped by Lerp; e.g. 16:10 gives 0.6, so y is -31.8 and scale
		// is 0.85.
		float positionRatio = (ratio - minRatio) / (maxRatio - minRatio);
		Vector3 ratio4To3Position = new Vector3 (0, 0, 0);
		Vector3 ratio4To3Scale = Vector3.one;
		Vector3 ratio16To9Position = new Vector3 (0, -53, 0);
		Vector3 ratio16To9Scale = Vector3.one * 0.75f;
		transform.localPosition = Vector3.Lerp (ratio4To3Position, ratio16To9Position, positionRatio);
		transform.localScale = Vector3.Lerp (ratio4To3Scale, ratio16To9Scale, positionRatio);

		if (ratio >= 1.5f)
		{
			animationName += "_16x9";
		}
		UpdatePosition ();

		int lastRevealedIndex = 0;
		for (int i = 0; i < items.Length; i++) {
			KaruselItem item = items [i].GetComponent<KaruselItem> ();
			// enabled is KaruselItem's unlocked flag, not Behaviour.enabled.
			if (item.enabled) {
				lastRevealedIndex = i;
			}
		}

		float itemMargin = 1f / (items.Length - 1);
		// Starts on the last unlocked item: with 5 items and item 3 last, margin 0.25 gives 0.751.
		destPosition = lastRevealedIndex * itemMargin + 0.001f;
		position = destPosition;
	}

	private void Update()
	{
		bool isTouch = false;
		TouchPhase phase = TouchPhase.Began;
		Vector2 pos = Vector2.zero;
		// Touch devices read only the first touch; otherwise the mouse button's down, held and up
		// states stand in for Began, Moved and Ended.
		if (Input.touchSupported) {
			if (Input.touchCount > 0) {
				isTouch = true;
				Touch touch = Input.GetTouch (0);
				phase = touch.phase;
				pos = touch.position;
			}
		} else {
			if (Input.GetMouseButtonDown (0)) {
				isTouch = true;
				phase = TouchPhase.Began;
			} else if (Input.GetMouseButton (0)) {
				isTouch = true;
				phase = TouchPhase.Moved;
			} else if (Input.GetMouseButtonUp (0)) {
				isTouch = true;
				phase = TouchPhase.Ended;
			}
			pos = new Vector2 (Input.mousePosition.x, Input.mousePosition.y);
		}

		if (App.instance.windowManager.WindowsCount <= 1 && !InfoPanelsManager.instance.IsInfoPanel && !Tutorial.inProgress && isTouch) {
			if (phase == TouchPhase.Began) {
				isDrag = true;
				isArranged = false;
				prevPos = pos;
				HideRatingIndicator ();

			} if (phase == TouchPhase.Moved || phase == TouchPhase.Stationary) {
				if (isDrag) {
					Vector2 newPos = pos;
					// Dragging left moves toward later items: 100 px on a 1000 px screen adds 0.1,
					// which is 0.4 of a step with 5 items.
					float delta = prevPos.x - newPos.x;
					float normalizedDelta = delta / Screen.width;
					destPosition += normalizedDelta;
					destPosition = Mathf.Clamp01 (destPosition);
					prevPos = newPos;
				}
			} if (phase == TouchPhase.Ended) {
				isDrag = false;
			}
		} else {
			isDrag = false;
		}

		// Snaps once per release: within 0.01 of the target, destPosition rounds to the nearest
		// item, e.g. 0.58 with margin 0.25 becomes 0.5; isArranged blocks repeats until the next
		// press.
		if (!isDrag && !isArranged && Mathf.Abs (position - destPosition) < 0.01f) {
			isArranged = true;
			float itemMargin = 1f / (items.Length - 1);
			destPosition = Mathf.Round (position / itemMargin) * itemMargin;
			SoundManager.instance.playEffect (SoundID.arenaScroll);
			ShowRatingIndicator ();
			PlayItemsAnimation ();
		}

		position += (destPosition - position) / 10;

		UpdatePosition ();
	}

	void UpdatePosition()
	{
		float itemMargin = 1f / (items.Length - 1);
		int index = (int)Mathf.Floor (position / itemMargin);
		// With 5 items, position 0.6 gives index 2 and alpha 0.4.
		float alpha = (position - index * itemMargin) / itemMargin;
		// At exactly 1 the floor would land on the last item, which has no next one, so the last
		// segment is used at its end.
		if (position == 1) {
			index = items.Length - 2;
			alpha = 1;
		}
		selectedIndex = (int)Mathf.Round(position/itemMargin);
		selectedIndex = Mathf.Clamp(selectedIndex, 0, items.Length - 1);

		// The left-side circle and line show once position passes the second item (lines[0] waits
		// for the third); the right side mirrors this from the end.
		circles [0].SetActive (position > itemMargin);
		circles [circles.Length - 1].SetActive (position < 1 - itemMargin);

		lines [0].SetActive (position > itemMargin * 2);
		lines [1].SetActive (position > itemMargin);
		lines [lines.Length - 2].SetActive (position < 1 - itemMargin);
		lines [lines.Length - 1].SetActive (position < 1 - itemMargin * 2);

		// Only a segment change re-slots items: slot i gets item index-1+i, so index 2 with three
		// slots shows items 1, 2 and 3, and out-of-range slots stay empty.
		if (prevIndex != index) {
			prevIndex = index;

			for (int i = 0; i < items.Length; i++) {
				items [i].transform.SetParent (transform);
				items [i].SetActive (false);
			}

			for (int i = 0; i < itemPositions.Length; i++) {
				int itemIndex = i + index - 1;
				if (itemIndex >= 0 && itemIndex < items.Length) {
					items [itemIndex].transform.SetParent (itemPositions [i].transform, false);
					items [itemIndex].transform.localPosition = Vector3.zero;
					items [itemIndex].transform.localScale = Vector3.one;
					items [itemIndex].transform.eulerAngles = Vector3.zero;
					items [itemIndex].SetActive (true);
				}
			}
		}

		animator.Play (animationName, 0, alpha);
	}

	void UpdateRatingIndicator()
	{
		KaruselItem item = items [selectedIndex].GetComponent<KaruselItem> ();
		if (item.raiting != null) {
			ratingIndicatorLabel.text = item.raiting.ratingIn + string.Empty;
		}
		ratingIndicatorEnabled.SetActive(item.enabled);
		ratingIndicatorDisabled.SetActive(!item.enabled);
	}

	void ShowRatingIndicator()
	{
		UpdateRatingIndicator ();
		ratingIndicatorAnimator.SetBool("Shown", true);
	}

	void HideRatingIndicator()
	{
		ratingIndicatorAnimator.SetBool("Shown", false);
	}

	void PlayItemsAnimation()
	{
		for (int i = 0; i < items.Length; i++) {
			KaruselItem item = items [i].GetComponent<KaruselItem> ();
			item.PlayAnimation ();
		}
	}

	void OnItemSelect(KaruselItem item)
	{
		// Taps on other items are ignored; outside the tutorial, an offline player only gets a
		// hint.
		if (item.index == selectedIndex) {
			if (!Reachability.isOnline () && !Tutorial.inProgress) {
				Hint.instance.Show ("OfflineArenaHint");
				return;
			}
			makeReward (item.raiting);
			Profile.instance.arenaIndex = item.index;
			StartCoroutine (GameLauncher.startArena (item.getSceneId ()));
		}
	}

	void makeReward(RatingInfo raiting)
	{
		Reward reward = RewardCalculator.calculateReward (raiting.winReward, raiting.loseReward);
		reward.win.Add (new RewardInfo.RewardResource () { resource = new ResourceCount (ResourceKind.Rating, (int)raiting.ratingWin) });
		reward.lose.Add (new RewardInfo.RewardResource () { resource = new ResourceCount (ResourceKind.Rating, (int)raiting.ratingLose) });
		Profile.instance.currentLevelReward = reward;
	}
}

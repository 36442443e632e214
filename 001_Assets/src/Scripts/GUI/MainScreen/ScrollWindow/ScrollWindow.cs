/*
 * Drives a popup window drawn as a scroll with two rolls. It opens both rolls, fades a
 * half-transparent backdrop in and out, keeps the hosted content centred and sized between the
 * rolls each frame, and picks how the window closes. The right roll's roll-out, roll-in, open and
 * close events drive the lifecycle, while drag and swipe events from either roll start closing.
 * The shown flag lets Close act once per opening, and changeTab turns a close-and-reopen cycle
 * into a tab rebuild. SetContent must run before opening completes or closing starts, because
 * those steps use the content object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Object = UnityEngine.Object;

public class ScrollWindow : MonoBehaviour
{
	/// <summary>
	/// Given to the cutting animation as its sprite mask parent when Close picks the cutting type.
	/// </summary>
	public Transform bottomMaskParent;
	/// <summary>
	/// Seconds SwipeTrace waits for the opposite roll to be swiped before treating the gesture as
	/// one-sided.
	/// </summary>
	private const float WAIT_ON_OPOSITE_ROLL_SWIPE = 0.5f;
	
	/// <summary>
	/// Set in Awake and cleared in OnCloseComplete, so it is null once closing has finished.
	/// </summary>
	public static ScrollWindow instance;
	
	public SpriteRenderer fade;
	
	public Transform container;
	public GameObject hideMask;
	public RectTransform CloseMask;
	public RectTransform underCloseMask;
	public WindowRoll leftRoll;
	public WindowRoll rightRoll;
	public WindowRollCloseButton closeButton;
	
	public Transform leftRollTransform;
	public Transform rightRollTransform;
	
	public Transform leftMarker;
	public Transform rightMarker;
	
	public WindowIndicators indicators;
	
	public Transform contentContainer;
	
	public Transform navigationContainer;
	
	[HideInInspector]
	public GameObject content;
	
	/// <summary>
	/// Killed before any new fade starts so two tweens never drive fadeFactor at once; reset to
	/// null when a fade completes.
	/// </summary>
	private Tweener fadeTween;
	private TweenFactor fadeFactor = new TweenFactor();
	
	/// <summary>
	/// HOTween animates a named member of a target object, so the fade value lives in this small
	/// reference type instead of a local float.
	/// </summary>
	private class TweenFactor
	{
		public float value;
	}
	
	public delegate void EventHandler();
	
	public event EventHandler OnSwipe;
	public event EventHandler OnClose;
	
	/// <summary>
	/// Non-null while SwipeTrace runs; the swipe handlers start a trace only when it is null.
	/// </summary>
	private Coroutine SwipeTraceRoutine;
	
	private ScrollWindowNavigation navigation;
	
	private ScrollWindowContent scrollWindowContent;
	
	/// <summary>
	/// Forwards to the content component's map; reads give null and writes are dropped when
	/// SetContent found no ScrollWindowContent.
	/// </summary>
	public BaseMap contentMainRoot
	{
		get 
		{
			if (scrollWindowContent)
			{
				return scrollWindowContent.map;	
			}
			else
			{
				return null;	
			}
		}
		set 
		{
			if (scrollWindowContent)
			{
				scrollWindowContent.map = value;
			}
		}
	}
	
	public ScrollWindow contentParent
	{
		get 
		{
			if (scrollWindowContent)
			{
				return scrollWindowContent.scrollWindow;	
			}
			else
			{
				return null;	
			}
		}
		set 
		{
			if (scrollWindowContent)
			{
				scrollWindowContent.scrollWindow = value;
			}
		}
	}
	
	/// <summary>
	/// Set by the per-roll swipe handlers and consumed by SwipeTrace, which resets whichever flag
	/// it acts on.
	/// </summary>
	private bool IsLeftRollSwiped;
	private bool IsRightRollSwiped;
	
	public bool IsWaitForAnotherSwipe = false;
	
	void OnEnable()
	{
		// The static Shownav event also runs the open-complete steps; it is removed in OnDisable
		// so a disabled window gets no calls.
		SocialWindowContent.Shownav += OnOpenComplete;
	}
	
	void OnDisable()
	{
		SocialWindowContent.Shownav -= OnOpenComplete;
	}

	void Awake()
	{		
		instance = this;
	}	
	
	void Start()
	{
		float ratio = (float)Screen.height / (float)Screen.width;
		// Scales against a 16:9 landscape reference: 1920x1080 gives ratio 0.5625 and scale 1,
		// while 1024x768 gives 0.75 / 0.5625 ≈ 1.33.
		float scale = ratio / (9f / 16f); 
		
		container.transform.localScale = Vector3.one * scale;
		
		fade.color = new Color(1, 1, 1, 0);
		ShowFade();
		
		// Content stays hidden until the right roll reports OnRollOutStart.
		contentContainer.gameObject.SetActive(false);
		
		// Only the right roll's lifecycle events are subscribed, so its timing decides when
		// content appears and hides and when the window counts as open or closed.
		rightRoll.OnRollOutStart += OnRollOutStart;
		rightRoll.OnRollInComplete += OnRollInComplete;
		rightRoll.OnOpenComplete += OnOpenComplete;
		rightRoll.OnCloseComplete += OnCloseComplete;
		rightRoll.OnRollDragIsOver += OnRollDragIsOver;
		leftRoll.OnRollDragIsOver += OnRollDragIsOver;
		
		rightRoll.OnSwipeRoll += OnRightRollSwipe;
		leftRoll.OnSwipeRoll += OnLeftRollSwipe;
		
		closeButton.OnPress += OnCloseButtonPress;
		
		leftRoll.Open();
		rightRoll.Open();
		
		SoundManager.instance.playEffect(SoundID.scrollOpen);
		
		ScreenNavigation.Hide();
		
		// Turns off the other UI raycasters up the hierarchy while the scroll is open; OnDestroy
		// turns them back on.
		EnableGraphicRaycasters(false);
	}
	
	void EnableGraphicRaycasters(bool enable)
	{
		UnityEngine.UI.GraphicRaycaster[] graphicRaycasters = GetComponentsInParent<UnityEngine.UI.GraphicRaycaster>();
		
		for (int i = 0; i < graphicRaycasters.Length; i++)
		{
			// Raycasters are matched by GameObject name, not by reference, so a parent with the
			// same name as this window keeps its raycaster on.
			if (graphicRaycasters[i].gameObject.name != this.gameObject.name)
			{
				graphicRaycasters[i].enabled = enable;
			}
		}
	}
	
	void OnDestroy()
	{
		EnableGraphicRaycasters(true);
	} 
	
	/// <summary>
	/// Parents the content under contentContainer and keeps its local layout, passes additionalData
	/// on, and listens for tab changes. Without a ScrollWindowContent component it only logs an
	/// error, and tabs and the map stay unwired.
	/// </summary>
	public void SetContent(GameObject content, object additionalData)
	{
		this.content = content;
		content.transform.SetParent(contentContainer, false);

		scrollWindowContent = content.GetComponent<ScrollWindowContent>();
		if (scrollWindowContent != null) 
		{
			scrollWindowContent.SetData(additionalData);
			scrollWindowContent.OnTabChanged += OnTabChanged;
			scrollWindowContent.OnTabShouldBeChanged += OnTabShouldBeChanged;
		} 
		else 
		{
			Debug.LogError("ScrollWindowContent script not found on content object: " + Utils.createFullNameOfObject(content));
		}
	}

	void OnTabChanged(ScrollWindowContent sender)
	{
		ShowResourcePanelForTab(sender.tabIndex);
	}

	void OnTabShouldBeChanged(ScrollWindowContent sender)
	{
		CloseAndOpen();
	}

	/// <summary>
	/// Calls initStoreResource for the kind when the content has a ResourcePanelDescriptor and
	/// clears the indicators with init(null) otherwise; does nothing when there are no indicators.
	/// </summary>
	public void ShowResourcePanel(ResourceKind resType)
	{
		if (this.indicators != null)
		{
			ResourcePanelDescriptor descriptor = this.content.GetComponent<ResourcePanelDescriptor>();

			if (descriptor != null) 
			{
				indicators.initStoreResource(resType);
			} 
			else
			{
				this.indicators.init(null);
			}
		}
	}

	void ShowResourcePanelForTab(int tabIndex)
	{		
		if (this.indicators != null)
		{
			ResourcePanelDescriptor descriptor = this.content.GetComponent<ResourcePanelDescriptor>();
			
			if (descriptor != null) 
			{
				this.indicators.init(descriptor.getRresourcesToDisplayForTab(tabIndex));
			} 
			else
			{
				this.indicators.init(null);
			}
		}
	}
	
	public void SetNavigation(ScrollWindowNavigation navigation)
	{
		this.navigation = navigation;
		this.navigation.transform.SetParent(navigationContainer, false);
	}

	void ShowFade()
	{
		if (fadeTween != null)
		{
			HOTween.Kill(fadeTween);
		}
		
		// Ease-out-back overshoots, so alpha can briefly pass 0.5 before it settles; HideFade runs
		// the reverse in 0.7 seconds.
		TweenParms parms = new TweenParms().Prop("value", 1f).Ease(EaseType.EaseOutBack).OnUpdate(ShowFadeUpdate).OnComplete(ShowFadeComplete);
		
		fadeTween = HOTween.To(fadeFactor, 1f, parms);
	}
	
	void HideFade()
	{
		if (fadeTween != null)
		{
			HOTween.Kill(fadeTween);
		}
		
		TweenParms parms = new TweenParms().Prop("value", 0f).Ease(EaseType.EaseOutBack).OnUpdate(ShowFadeUpdate).OnComplete(ShowFadeComplete);
		
		fadeTween = HOTween.To(fadeFactor, 0.7f, parms);
	}
	
	void ShowFadeUpdate()
	{
		if (fade != null)
		{
			// Maps factor 0..1 to alpha 0..0.5.
			fade.color = new Color(1, 1, 1, fadeFactor.value * 0.5f);
		}
	}
	
	void ShowFadeComplete()
	{
		fadeTween = null;
	}
	
	/// <summary>
	/// Marks the left roll as swiped and starts at most one SwipeTrace, which decides whether both
	/// rolls or only this one close.
	/// </summary>
	void OnLeftRollSwipe(WindowRoll windowRoll)
	{
		IsLeftRollSwiped = true;
		if (SwipeTraceRoutine == null)
		{
			SwipeTraceRoutine = StartCoroutine(SwipeTrace());
		}
		
		if (OnSwipe != null)
		{
			OnSwipe();
		}
	}
	
	void OnRightRollSwipe(WindowRoll windowRoll)
	{
		IsRightRollSwiped = true;
		if (SwipeTraceRoutine == null)
		{
			SwipeTraceRoutine = StartCoroutine(SwipeTrace());
		}

		if (OnSwipe != null)
		{
			OnSwipe();
		}
	}
	
	void OnRollOutStart(WindowRoll windowRoll)
	{
		contentContainer.gameObject.SetActive(true);
	}
	
	void OnRollInComplete(WindowRoll windowRoll)
	{
        // changeTab is set by CloseAndOpen, so the rolls came in to switch tabs and the tab is
        // rebuilt; otherwise the window is closing, so content hides and the backdrop fades out.
        if (changeTab)
        {
            scrollWindowContent.InitTab();
        }
        else
        {
            contentContainer.gameObject.SetActive(false);

            HideFade();
        }
	}
	
	void OnOpenComplete(WindowRoll windowRoll)
	{
		// Restores the input that closing or a tab switch disabled, marks the window shown so
		// Close can act again, and ends any tab change.
		EnableDisableNavigationButtons(true);
		closeButton.IsInteractable = true;
        
        if (navigation != null)
        {
            navigation.Show();
        }

        if (indicators != null)
        {
            this.indicators.Show();
        }

        hideMask.SetActive(false);

        shown = true;
        changeTab = false;

        scrollWindowContent.WindowOpenComplete();
	}
	
	void OnCloseComplete(WindowRoll windowRoll = null)
	{
        // Unblocks raycasts, clears the static instance, pops this window, restores screen
        // navigation and raises OnClose.
        RaycastManager.instance.isBlockRaycast = false;
        instance = null;
		WindowManager.PopWindow(this.gameObject, "PopTypeClose");
		ScreenNavigation.Show();
		if (OnClose != null)
		{
			OnClose();
		}
	}
	
	public void RollClose()
	{
		// Closes as if the right roll's drag had finished, which slides the container left.
		OnRollDragIsOver(rightRoll);
	}
	
	/// <summary>
	/// Slides the whole container 35 units, left after a right-roll drag and right otherwise, then
	/// raises OnSwipe.
	/// </summary>
	void OnRollDragIsOver(WindowRoll roll)
	{
		if (roll == rightRoll)
		{
			StartCoroutine(ContinueMoveRolls(-1));
			
			if (OnSwipe != null)
			{
				OnSwipe();
			}
		} else
		{
			StartCoroutine(ContinueMoveRolls(1));
			
			if (OnSwipe != null)
			{
				OnSwipe();
			}
		}
	}
	
	/// <summary>
	/// Each frame adds 30*dt/distance to the lerp factor: with 35 units left and dt 0.016 it adds
	/// about 0.014, and the step grows as the gap shrinks. Vector3.Lerp clamps the factor at 1, so
	/// the container lands on the target and the loop ends within 0.1 units; both rolls then finish
	/// closing.
	/// </summary>
	IEnumerator ContinueMoveRolls(int direction)
	{
		Vector3 destination = container.transform.position + Vector3.right * 35 * direction;
		float distance = float.MaxValue;
		float factor = 0f;
		
		do
		{
			container.transform.position = Vector3.Lerp(container.transform.position, destination, factor);
			distance = Mathf.Abs(container.transform.position.x - destination.x);
			
			factor += Mathf.Clamp01(30 * Time.deltaTime / distance);
			yield return null;
		} while (distance > 0.1f);
		
        leftRoll.CloseComplete();
        rightRoll.CloseComplete();

        RaycastManager.instance.isBlockRaycast = false;

	}

	/// <summary>
	/// Waits up to 0.5 seconds while exactly one roll has been swiped. A left swipe at 0 s and a
	/// right swipe at 0.2 s closes both rolls; a left swipe alone quick-closes only the left roll
	/// after 0.5 s.
	/// </summary>
	IEnumerator SwipeTrace()
	{
		IsWaitForAnotherSwipe = true;
		float time = 0.0f;
		while (IsRightRollSwiped != IsLeftRollSwiped && time < WAIT_ON_OPOSITE_ROLL_SWIPE)
		{
			Debug.Log(time);
			time += Time.deltaTime;
			yield return null;
		}
		IsWaitForAnotherSwipe = false;
        RaycastManager.instance.isBlockRaycast = true;

        if (IsLeftRollSwiped && IsRightRollSwiped)
		{
			IsLeftRollSwiped = false;
			IsRightRollSwiped = false;
			leftRoll.Close();
			rightRoll.Close();
		}
		if (IsLeftRollSwiped && !IsRightRollSwiped)
		{
			leftRoll.QuickClose();
			IsLeftRollSwiped = false;
		}
		if (IsRightRollSwiped && !IsLeftRollSwiped)
		{
			rightRoll.QuickClose();
			IsRightRollSwiped = false;
		}
		// Cleared last so a later swipe can start a fresh trace.
		SwipeTraceRoutine = null;
	}

	public void OnCloseButtonPress(WindowRollCloseButton button)
	{
		scrollWindowContent.StartClosing();
		InfoPanelsManager.instance.CloseInfoPanel();
		EnableDisableNavigationButtons(false);
		Close();
	}
	
	/// <summary>
	/// Blocks raycasts, then returns unless the window is shown, so repeated calls close once per
	/// opening. Unless forcedSimpleClose is set, one random roll picks the type: cuttingChance 20
	/// and torsionChance 30 give cutting up to 20, torsion up to 50 and a simple close above that.
	/// A cutting pick with no cutting object falls through to the torsion test with the same roll.
	/// </summary>
	public void Close(bool forcedSimpleClose = false)
	{
		Debug.Log("ScrollWindow.Close()");

        RaycastManager.instance.isBlockRaycast = true;
        if (!shown)
        {
            return;
        }
        shown = false;
		
		hideMask.SetActive(true);
		 
		if (indicators != null)
		{
			indicators.Hide();
		}
		// 0 = simple roll close, 1 = cutting animation, 2 = quick close stretched in Update.
		int closingType = 0;
		ScrollWindowClosing closing = content.GetComponent<ScrollWindowClosing>();
		ScrollWindowCutting cutting = null;
		if (closing != null && !forcedSimpleClose) 
		{
			WindowClosingInfo closingInfo = Info.GetWindowClosingById(closing.id);
			if (closingInfo != null)
			{
				float chance = UnityEngine.Random.Range(0f, 100f);				
				Debug.LogFormat("chance - {0}, cutting chance - {1}", chance, closingInfo.cuttingChance);
				if ((closingInfo.cuttingChance > 0) && (chance <= closingInfo.cuttingChance))
				{
					cutting = content.GetComponent<ScrollWindowClosing>().cutting;
					if (cutting != null)
					{
						cutting.spriteMaskParent =  bottomMaskParent;
						closingType = 1;
					}
				}
				if (closingType == 0) 
				{
					if ((closingInfo.torsionChance > 0) && (chance <= closingInfo.cuttingChance + closingInfo.torsionChance))
					{
						closingType = 2;
					}
				}
			}
		}
		
		switch (closingType) {
			case 0:
				if (navigation != null) 
				{
					// Rolls close 0.9 seconds after navigation starts hiding, through
					// OnNavigationHideComplete.
					Invoke("OnNavigationHideComplete",0.9f);
					navigation.Hide();
				}
				else
				{
					leftRoll.Close();
					rightRoll.Close();	
					SoundManager.instance.playEffect(SoundID.scrollClose);
				}
				break;
			case 1:
				// Rolls are reparented to the cut halves with their world positions kept, so they
				// move with them.
				leftRoll.transform.SetParent(cutting.leftSide.transform, true);
				rightRoll.transform.SetParent(cutting.rightSide.transform, true);
				cutting.OnAnimationComplete += OnCuttingAnimationComplete;
				cutting.ShowAnimation();
				SoundManager.instance.playEffect(SoundID.scrollCut);
				break;
			case 2:
				quickClosing = true;
				// Only the right roll quick-closes; Update stretches content against the marker
				// gap recorded here.
				baseMarkerDistance = rightMarker.localPosition.x - leftMarker.localPosition.x;
				rightRoll.QuickClose();
				SoundManager.instance.playEffect(SoundID.scrollQuickClose);
				break;
			default: break;
		}
	}
	
	void OnCuttingAnimationComplete(ScrollWindowCutting cutting)
	{
		// Unsubscribes first so this cutting object cannot call back into the window again.
		cutting.OnAnimationComplete -= OnCuttingAnimationComplete;
		OnCloseComplete();
	}
	private bool shown = false;
	
	/// <summary>
	/// changeTab makes OnRollInComplete call InitTab instead of hiding content, and OnOpenComplete
	/// re-enables input and clears the flag.
	/// </summary>
	public void CloseAndOpen()
	{
		EnableDisableNavigationButtons(false);
		closeButton.IsInteractable = false;
		hideMask.SetActive(true);
		changeTab = true;
		leftRoll.CloseAndOpen();
		rightRoll.CloseAndOpen();
	}

	void OnNavigationHideComplete()
	{
		leftRoll.Close();
		rightRoll.Close();
		SoundManager.instance.playEffect(SoundID.scrollClose);
	}
	
	private bool quickClosing = false;
	private float baseMarkerDistance;
	private bool changeTab = false;
	/// <summary>
	/// Markers follow the roll transforms, and content is centred between them and sized to their
	/// gap minus 50, with a floor of 10: markers at -300 and 300 give 550, and at -20 and 20 they
	/// give 10.
	/// </summary>
	void Update()
	{
		leftMarker.position = leftRollTransform.position;
		rightMarker.position = rightRollTransform.position;
		
		contentContainer.position = new Vector3(Mathf.Lerp(leftMarker.position.x, rightMarker.position.x, 0.5f), contentContainer.position.y, contentContainer.position.z);
		
		bool moveRollsBack = false;
		if (quickClosing)
		{
			// Once the left marker has crossed the right one, the left roll is pulled back by half
			// the overlap and the content is hidden at minimum width.
			if (leftMarker.localPosition.x > rightMarker.localPosition.x)
			{
				float topDiff = leftMarker.localPosition.x - rightMarker.localPosition.x;         
				leftRoll.transform.localPosition = new Vector3(leftRoll.transform.localPosition.x - topDiff / 2, leftRoll.transform.localPosition.y, leftRoll.transform.localPosition.z);
				moveRollsBack = true;
			}

			float currentMarkerDistance = rightMarker.localPosition.x - leftMarker.localPosition.x;
			// Content only stretches: a gap of 600 against a base of 500 gives x scale 1.2, and a
			// smaller gap leaves the scale as it is.
			float scaleFactor = currentMarkerDistance / baseMarkerDistance;
			if (scaleFactor > 1f)
			{
				contentContainer.localScale = new Vector3(scaleFactor, contentContainer.localScale.y, contentContainer.localScale.z);
			}
			
			float middle = (rightMarker.localPosition.x + leftMarker.localPosition.x) / 2;
			contentContainer.localPosition = new Vector3(middle, contentContainer.localPosition.y, contentContainer.localPosition.z);
		}
		
		float scrollWidth = moveRollsBack ? 10f : rightMarker.localPosition.x - leftMarker.localPosition.x - 50;
		if (scrollWidth<10) 
		{
			scrollWidth=10;
		}
		if (moveRollsBack)
		{
			contentContainer.gameObject.SetActive(false);
		}
		RectTransformUtils.SetWidth((RectTransform)contentContainer, scrollWidth);
	}
	
	private void EnableDisableNavigationButtons(bool direction) 
	{
        if (navigation != null)
        {
            foreach (NavigationButton button in navigation.buttons)
            {
                button.colliderComponent.enabled = direction;
            }
        }
	}
	
	/// <summary>
	/// True while either roll is dragged or closing, or while a second swipe is awaited.
	/// </summary>
	private bool isBlockCloseMask()
	{
		return (leftRoll.animatorFactorController.isDragStarted
			|| rightRoll.animatorFactorController.isDragStarted
			|| leftRoll.animatorFactorController.isCloseInProgress
			|| rightRoll.animatorFactorController.isCloseInProgress
			|| IsWaitForAnotherSwipe
			);
	}
}

/*
 * Shows a warning over a half-opaque fade. It closes by the close button, the lamp timer, a click
 * outside the swipe collider, or a swipe across it. Start fades in and plays Show, and the lamp
 * timer starts once the show animation reports completion. A close requested before the fade-in
 * ends waits until it ends. Closing stops the timer, fades out, plays Hide and raises OnClose.
 * When the fade-out finishes, the window is popped and ScreenNavigation is restored.
 */
using UnityEngine;
using Holoville.HOTween;
using UnityEngine.UI;

public class WarningWindow : MonoBehaviour {

	 public event WarningWindowEventHandler OnClose;

    [SerializeField]
    private swipeDirection directionToClose;
	public BoxCollider2D swipeCloseCollider;
	public SpriteRenderer fade;
	public WarningAnimation warningAnimation;
	public Animator warningAnimator;
	public WarningCloseButton closeButton;

    [SerializeField]
    public Text level;
    [SerializeField]
    public LampButton lampButton;
    
	/// <summary>
	/// HOTween animates fadeFactor by its name string, so renaming the field breaks both fades.
	/// </summary>
	[HideInInspector]
	public float fadeFactor;

    private Tweener fadeTween;

	private bool shown = false;
	private bool closeAfterShow = false;

    private bool hitInSwipeCollider;
    private Vector3 startPointerPosition;

	void Start () {
		closeButton.OnPress += OnCloseButtonPress;
        fade.color = new Color(1f, 1f, 1f, 0);
        ShowFade();
		warningAnimator.enabled = true;
		warningAnimator.Play("Show");

        ScreenNavigation.Hide();

        warningAnimation.OnShowComplete += OnWarningShowComplete;
	}

    void OnWarningShowComplete()
    {
        lampButton.StartTimer();
        lampButton.OnComplete += CloseWindow;
    }

    void ShowFade()
    {
        if(fadeTween != null){
            HOTween.Kill(fadeTween);
        }
		
		TweenParms tweenParms = new TweenParms();
		// ShowFadeUpdate sets alpha to fadeFactor times 0.5, so a full fade-in gives alpha 0.5.
		tweenParms.Prop("fadeFactor",1f);
		tweenParms.Ease(EaseType.Linear);
		tweenParms.OnUpdate(ShowFadeUpdate);
		tweenParms.OnComplete(ShowFadeComplete);
        fadeTween = HOTween.To(this, 1f, tweenParms);
    }

    void HideFade()
    {
        if (fadeTween != null)
        {
            HOTween.Kill(fadeTween);
        }

        // With shown false, later CloseWindow calls during the fade-out only set closeAfterShow.
        // HideFadeComplete never reads that flag, so the hide runs once.
        shown = false;

        TweenParms tweenParms = new TweenParms();
        tweenParms.Prop("fadeFactor", 0f);
		tweenParms.Ease(EaseType.Linear);
        tweenParms.OnUpdate(ShowFadeUpdate);
        tweenParms.OnComplete(HideFadeComplete);

        fadeTween = HOTween.To(this, 0.92f, tweenParms);
    }

    void ShowFadeUpdate()
    {
        if (fade != null)
        {
            fade.color = new Color(1f, 1f, 1f, fadeFactor * 0.5f);
        }
    }

    void ShowFadeComplete()
    {
        fadeTween = null;

		shown = true;
		if(closeAfterShow)
		{
			CloseWindow();
		}
    }

    void HideFadeComplete()
    {
        fadeTween = null;
		WindowManager.PopWindow(gameObject,"PopTypeClose");
		ScreenNavigation.Show();
    }

    void OnCloseButtonPress(WarningCloseButton button){
		 CloseWindow();
    }

    public void CloseWindow()
    {
        // Deferred close: ShowFadeComplete calls this method again once shown is true.
        if (!shown)
		{
			closeAfterShow = true;
			return;
		}

        lampButton.StopTimer();

        HideFade();

		warningAnimator.Play ("Hide");

		if(OnClose != null)
		{
			OnClose();
		}
    }
	

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // A press whose hit collider is not the swipe collider closes at once and again on
            // release, because hitInSwipeCollider stays false.
            RaycastManager.instance.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), null, true, (collider,addData) => {
                hitInSwipeCollider = swipeCloseCollider.Equals(collider);

                if (!hitInSwipeCollider)
                {
                    CloseWindow();
                }

                startPointerPosition = Input.mousePosition;
            });
        }

        if (Input.GetMouseButton(0) && hitInSwipeCollider) {
            float shift = startPointerPosition.x - Input.mousePosition.x;
            float dist = Mathf.Abs(shift);

            if (dist > 0.5f)
            {
                // shift is the start x minus the current x, so dragging right gives sign -1. That
                // closes the window when directionToClose's integer value is 1, after more than
                // half a pixel of travel.
                if ((int)Mathf.Sign(shift) == -(int)directionToClose)
                {
                    CloseWindow();
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (!hitInSwipeCollider)
            {
                CloseWindow();
            }
            hitInSwipeCollider = false;
        }

    }
	
}

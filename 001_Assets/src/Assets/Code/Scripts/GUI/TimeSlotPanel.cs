/*
 * Binds to one TimeSlot and shows its countdown. It slides a component group in on ticks and out
 * on completion or cancel, using HOTween. It also keeps a speed-up buy button pointed at a product
 * generated from the cooldown cost. Slot events flow through setTimeSlot subscriptions into
 * UpdateTime, Show and CompleteSlot, and CompleteSlot raises OnSlotCompleteTime. The shown flag
 * and the single showTween handle are shared by Show and Hide so that only one slide runs at a
 * time.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine.UI;

public delegate void TimeSlotPanelDelegate();
public class TimeSlotPanel : MonoBehaviour
{
	public float hideAnimSpeed = 1.0f;
    public float maskRangeForDisable = 6;
    public float maskDistorRange = 6 + 3;
    /// <summary>
    /// Raised only after a paid speed-up. Whether it is assigned also decides whether
    /// OnSpeedUpPayed hides the panel.
    /// </summary>
    public TimeSlotPanelDelegate OnUntimelyCompleteTime;
    /// <summary>
    /// Invoked without a null check from CompleteSlot, so it must be assigned before a bound slot
    /// completes or is cancelled.
    /// </summary>
    public TimeSlotPanelDelegate OnSlotCompleteTime;
    /// <summary>
    /// Invoked without a null check from setTimeSlot whenever a slot longer than
    /// minAllowSecondsBeforeAnim is bound.
    /// </summary>
    public TimeSlotPanelDelegate OnSlotStartTime;

    [SerializeField]
    private GameObject               title;
    [SerializeField]
    private GameObject               components;
    [SerializeField]
    private BuyButton                speedUpButton;
    public Text upgradeTime;
    public Material animMaterial;
    private bool imageShown = true;
    private bool showInProgress = false;
    private bool hideInProgress = false;
    private float timeHide = 0f;

    /// <summary>
    /// Slots of 5 seconds or less do not raise OnSlotStartTime.
    /// </summary>
    private const float minAllowSecondsBeforeAnim = 5f;

    private readonly Vector3 shownPosition = new Vector3(0, 0, 0);
    private readonly Vector3 hiddenPosition = new Vector3(0, -200, 0);

    private TimeSlot                 mTimeSlot = null;
    private ResourceCount            mCooldownCost;
    /// <summary>
    /// Tracks the target state rather than animation completion, so repeated ticks do not restart
    /// the slide-in.
    /// </summary>
    private bool                     shown = false;
    /// <summary>
    /// Killed before any new slide starts, so a reversal does not fight the running tween.
    /// </summary>
    private Tweener                  showTween = null;
    private void OnEnable()
    {
        Profile.instance.OnResourcesChange += OnResourcesChange;
    }

    private void OnDisable()
    {
        Profile.instance.OnResourcesChange -= OnResourcesChange;
    }


    public void ShowTimeComponent()
    {
        Show();
    }

    /// <summary>
    /// The int overload enables the button and treats the cost as runes.
    /// </summary>
    public void setCooldownCost(int cost)
    {
        SetSpeedUpButtonActive(true);
        setCooldownCost(new ResourceCount(ResourceKind.Runes, cost));
    }

    public void setTimeSlotById(string timeSlotId)
    {
        setTimeSlot(TimeManager.instance.GetSlot(timeSlotId));
    }

    public void setCooldownCost(ResourceCount cost)
    {
        mCooldownCost = cost;
        UpdateComponents();
    }

    /// <summary>
    /// Rebinding to the same slot does nothing. Otherwise handlers move from the old slot to the
    /// new one, and null simply unbinds.
    /// </summary>
    public void setTimeSlot(TimeSlot timeSlot)
    {
        if (mTimeSlot != timeSlot)
        {
            if (mTimeSlot != null)
            {
                mTimeSlot.OnTick -= OnTimeSlotTick;
                mTimeSlot.OnComplete -= OnTimeSlotComplete;
                mTimeSlot.OnCancel -= OnTimeSlotCancel;
            }
            mTimeSlot = timeSlot;
            if (mTimeSlot != null)
            {
                mTimeSlot.OnTick += OnTimeSlotTick;
                mTimeSlot.OnComplete += OnTimeSlotComplete;
                mTimeSlot.OnCancel += OnTimeSlotCancel;
                // Uses the slot's full duration, not its remaining seconds.
                if (timeSlot.duration > minAllowSecondsBeforeAnim)
                {
                    OnSlotStartTime();
                }
            }
            UpdateComponents();
        }
    }

    public void OnSpeedUpPayed(SimpleProduct product)
    {
        if (mTimeSlot != null)
        {
            SetSpeedUpButtonActive(false);
            mTimeSlot.Complete();
            if(OnUntimelyCompleteTime != null)
            {
                OnUntimelyCompleteTime();
                CompleteSlot();
            }
        }
    }

    /// <summary>
    /// Both groups start hidden; Show reveals the components and ShowComplete reveals the title.
    /// </summary>
    private void Awake()
    {
        title.SetActive(false);
        components.SetActive(false);
    }

    private void Start()
    {
        UpdateComponents();
    }

    private void OnDestroy()
    {
        if (mTimeSlot != null)
        {
             
            mTimeSlot.OnTick -= OnTimeSlotTick;
            mTimeSlot.OnComplete -= OnTimeSlotComplete;
            mTimeSlot.OnCancel -= OnTimeSlotCancel;
            mTimeSlot = null;
        }
    }

    private void OnResourcesChange(Profile profile, ResourceKind kind, int delta)
    {
        configureSpeedUpButton();
    }

    private void UpdateComponents()
    {
        // An inactive button keeps its previous product.
        if (speedUpButton != null && speedUpButton.gameObject.activeSelf)
        {
            setProductForButton();
        }
        UpdateTime();
    }

    private void configureSpeedUpButton()
    {
        if (speedUpButton != null && speedUpButton.gameObject.activeSelf)
        {
            speedUpButton.enableButton((mTimeSlot != null));
            setProductForButton();
        }
    }

    private void setProductForButton()
    {
        // One product per distinct cost string. It is registered on first use and reused
        // afterwards.
        string productID = "speedup: " + mCooldownCost;
        if (!ProductManager.instance.ContainsProduct(productID))
        {
            ProductManager.instance.AddProduct(productID, mCooldownCost, "generated buy TimeSlotPanel");
        }
        speedUpButton.setProductId(productID);
    }

    private void SetSpeedUpButtonActive(bool enable)
    {
        speedUpButton.enableButton(enable);
    }

    private void UpdateTime()
    {
        if (mTimeSlot != null)
        {
            // Example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, so the hours pattern is
            // used. All three values are passed to either pattern.
            int seconds = mTimeSlot.restSeconds;
            int mins = seconds / 60;
            seconds = seconds % 60;
            int hours = mins / 60;
            mins = mins % 60;

            string patternName = hours > 0 ? "timeSlotPanelHoursMinSecPattern" : "timeSlotPanelMinSecPattern";
            upgradeTime.text = string.Format(Strings.instance[patternName], hours, mins, seconds); 
        }
    }

    private void OnTimeSlotTick(TimeSlot slot)
    {
        UpdateTime();
        // The panel slides in on the first tick after binding; later calls do nothing while it
        // stays shown.
        Show();
    }

    private void OnTimeSlotComplete(TimeSlot slot)
    {
        // Unbinding first also stops further ticks from calling Show after Hide.
        setTimeSlot(null);
        CompleteSlot();
    }

    private void OnTimeSlotCancel(TimeSlot slot)
    {
        setTimeSlot(null);
        CompleteSlot();
    }

    private void CompleteSlot()
    {
        Hide();
        OnSlotCompleteTime();
    }

    private void Show()
    {
        if (!shown)
        {
            shown = true;
            if (showTween != null)
            {
                HOTween.Kill(showTween);
            }

            // An inactive group is placed at the hidden position first, so it slides up from below
            // instead of jumping.
            if (!components.activeSelf)
            {
                components.transform.localPosition = hiddenPosition;
                components.SetActive(true);
            }

            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", shownPosition);
            parms.Ease(EaseType.EaseOutCubic);
            parms.OnComplete(ShowComplete);
            showTween = HOTween.To(components.transform, 0.3f, parms);
        }
    }

    private void Hide()
    {
        if (shown)
        {
            shown = false;
            if (showTween != null)
            {
                HOTween.Kill(showTween);
            }
            // The title disappears immediately, while the components are deactivated only when the
            // slide-out finishes.
            title.SetActive(false);
            TweenParms parms = new TweenParms();
            parms.Prop("localPosition", hiddenPosition);
            parms.Ease(EaseType.EaseInCubic);
            parms.OnComplete(HideComplete);
            showTween = HOTween.To(components.transform, 0.3f, parms);
        }
    }

    private void ShowComplete()
    {
        showTween = null;
        title.SetActive(true);
    }

    private void HideComplete()
    {
        showTween = null;
        components.SetActive(false);
    }
}

/*
 * Drives the shipyard sail button. With sea tickets, a press starts the ship game. Without tickets
 * it shows a "+N" offer, and the buy path hides the button, grants the tickets, flips it to the
 * sail state and shows it again. Awake deactivates the object, then activates it either at once or
 * two seconds later if the static showWithDelay flag was set; the flag is reset on first use.
 * hasTickets is read from the profile once and is afterwards changed only by HideComplete.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShipYardSailButton : MonoBehaviour
{
    public static bool showWithDelay = false;

    public ShipYard shipYard;
    public Text seaTicketsCount;
    public Text addTicketsCount;

    [SerializeField]
    private SettingsSwitcher _settings;

    private Animator animator;
    private BoxCollider sailCollider;
    private BoxCollider buyCollider;
    private bool pressed = false;
    private bool shown = true;

    private bool hasTickets = false;

    // Use this for initialization
    void Awake()
    {
        animator = GetComponent<Animator>();

        var colliders = GetComponents<BoxCollider>();
        // Needs at least two BoxColliders on this object: the first is used for sailing and the
        // second for buying.
        sailCollider = colliders[0];
        buyCollider = colliders[1];

        hasTickets = Profile.instance.seaTickets > 0;

        animator.enabled = false;
        gameObject.SetActive(false);

        if(showWithDelay)
        {
            showWithDelay = false;
            Invoke("FirstShow",2f);
        }
        else
        {
            FirstShow();
        }
        
    }

    private void FirstShow()
    {
        gameObject.SetActive(true);
        animator.enabled = true;

        UpdateComponents();
    }

    private void UpdateComponents()
    {
        seaTicketsCount.text = hasTickets ? Profile.instance.seaTickets.ToString() : string.Empty;
        addTicketsCount.text = hasTickets ? string.Empty : "+" + (int)Info.getSeaTicketsCount;

        animator.SetBool("Open", hasTickets);
        animator.SetBool("Small", hasTickets);

        // Sail presses register only while tickets exist; the buy collider is not switched here.
        sailCollider.enabled = hasTickets;
    }

    public void OnMouseDown()
    {
		// если нельзя перейти на другие сцены/попапы, то ничего не делаем
		if (!App.instance.windowManager.canPushScene) {
			return;
		}

        if (this._settings != null)
        {
            if (this._settings.zmeika.isActive)
            {
                return;
            }
        }
        else
        {
            Debug.LogError("Zmeika reference is missing");
        }

        // Once set, pressed blocks further presses until the hide animation's HideComplete event
        // clears it, even when no tickets exist.
        if (pressed) return;
        pressed = true;

        if (hasTickets)
        {
            animator.SetBool("Open", false);

            shipYard.StartShipGame();
        }
    }

    public void OnBuy()
    {
		// если нельзя перейти на другие сцены/попапы, то ничего не делаем
		if (!App.instance.windowManager.canPushScene) {
			return;
		}

        // Buying works through the hide animation, whose HideComplete event grants the tickets.
        Hide();
    }

    private void Show()
    {
        if (shown) return;
        shown = true;
        animator.Play("StartKrab");
    }

    private void Hide()
    {
        if (!shown) return;
        shown = false;
        animator.Play("EndKrab");
    }

    //animation event
    public void ShowComplete()
    {
    }

    //animation event
    public void HideComplete()
    {
        pressed = false;

        if (hasTickets)
        {
            shipYard.StartShipGame();
        }
        else
        {
            // Adds the configured ticket amount, cast to int, then switches labels and animator
            // flags to the sail state before replaying the show animation 0.3 seconds later.
            Profile.instance.seaTickets += (int)Info.getSeaTicketsCount;
            hasTickets = true;
            UpdateComponents();
            Invoke("Show", 0.3f);
        }
    }
}

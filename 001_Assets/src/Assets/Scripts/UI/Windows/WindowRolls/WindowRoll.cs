/*
 * Plays a roll's open and close clips. It turns its own public callbacks and its
 * AnimatorFactorController's signals into WindowRoll events, each raised only if it has listeners.
 * Open activates the object and re-enables the Animator. CloseComplete disables the Animator and
 * deactivates the object before notifying listeners.
 */
using UnityEngine;

public class WindowRoll : MonoBehaviour {

    public event WindowRollEventHandler OnRollOutStart;
    public event WindowRollEventHandler OnRollInComplete;

    public event WindowRollEventHandler OnOpenComplete;
    public event WindowRollEventHandler OnCloseComplete;

    public event WindowRollEventHandler OnRollDragIsOver;
    public event WindowRollEventHandler OnSwipeRoll;

    [SerializeField]
    private WindowRoll OpositeWindowRoll;

    [SerializeField]
    private AnimatorFactorController afc;

    private Animator animator;

	public WindowRoll opositeWindowRoll {
		get{ 
			return OpositeWindowRoll;
		}
	}

    public AnimatorFactorController animatorFactorController
    {
        get
        {
            return afc;
        }
    }

    void Awake()
    {
        animator = GetComponent<Animator>();

        // The handler is assigned rather than added, so it replaces any OnFreeFactorChange handler
        // set before Awake.
        afc.OnFreeFactorChange = new afcFactorEvent(OnProgressChange);
        afc.OnSwipe += OnSwipe;
    }

    void OnProgressChange(float factor)
    {
        // At progress 0.95 or more the drag counts as over. Listeners are told, and the Animator
        // is switched off inside the same check.
        if (factor >= 0.95f)
        {
            if (OnRollDragIsOver != null)
            {
                OnRollDragIsOver.Invoke(this);
                animator.enabled = false;
            }
        }
    }

    void OnSwipe()
    {
        if (OnSwipeRoll != null)
        {
            OnSwipeRoll.Invoke(this);
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        animator.enabled = true;
        animator.Play("Meny_discovery");
    }

    public void Close()
    {
        animator.Play("Meny_close");
    }

    public void CloseAndOpen()
    {
        animator.Play("Meny_close_x");
    }

    public void QuickClose()
    {
		animator.Play("Meny_close3");
    }

    public void RollOutStart()
    {
        if (OnRollOutStart != null)
        {
            OnRollOutStart.Invoke(this);
        }
    }

    public void RollInComplete()
    {
        if (OnRollInComplete != null)
        {
            OnRollInComplete.Invoke(this);
        }
    }

	public void OpenComplete(){
        // The controller is initialized with this roll on the first completed open only.
        if (!afc.isInitialized)
        {
            afc.Initialization(this);
        }
		if (OnOpenComplete != null) 
		{
			OnOpenComplete.Invoke(this);
		}
	}

	public void CloseComplete(){
		// OnCloseComplete listeners see the roll already inactive.
		animator.enabled = false;
		gameObject.SetActive (false);
		if (OnCloseComplete != null) 
		{
			OnCloseComplete.Invoke(this);
		}
	}
}

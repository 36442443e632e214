/*
 * Navigation button in a scrolling window that animates in and out through its Animator and
 * reports each stage through events. Start disables the Animator and deactivates the object, so
 * nothing shows until Show runs. BringButtonBack and BringButtonFront move the active graphic in
 * depth, retune the sorting order and set isVisible, which gates Show. While the button is
 * interactable, Update raycasts on left press and release: a release over this collider raises
 * OnPress, or toggles the debug panel after a hold of at least 3.5 seconds.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider2D))]
public class NavigationButton : MonoBehaviour
{
    const float NAV_BUTTON_DEBUG_OPEN_TIME = 3.5f;
    
    #region Serialized Variables

    [SerializeField]
    GameObject ActiveButtonGraphicContainer;

    #endregion

    #region Private variables

    SortingOrderAdjuster orderAdjuster;
    ScrollWindowNavigation parent;

    public int index;
	
	public string tag;

    public GameObject highlightedObject;
    
    [SerializeField]
    private UnityEngine.UI.Image clock;
    [SerializeField]
    private GameObject NavigationDebugPanel;
    /// <summary>
    /// Seconds the current left press has been held on this collider; it is reset inside the
    /// release raycast callback.
    /// </summary>
    private float NavigationButtonDebugPanelTime;
    private bool IsHitThisCollider;
    public bool isVisible = true;
    bool isFirstOpen = true;
    #endregion

    #region Events

    public event NavigationButtonEventHandler OnShowComplete;
    public event NavigationButtonEventHandler OnHideComplete;
    public event NavigationButtonEventHandler OnPress;

    public event NavigationButtonEventHandler OnEaseOutComplete;
    public event NavigationButtonEventHandler OnEaseInComplete;

    #endregion

    #region Public Variables

    public bool isInteractable { get; private set; }

    public BoxCollider2D colliderComponent { get; private set; }
    
    #endregion
                
    #region MonoBehaviour
    private void Awake()
    {
        parent = GetComponentInParent<ScrollWindowNavigation>();

        orderAdjuster = GetComponent<SortingOrderAdjuster>();

        colliderComponent = GetComponent<BoxCollider2D>();
    }

    private void Start()
    {
        GetComponent<Animator>().enabled = false;

        gameObject.SetActive(false);
    }
    private void OnDisable()
    {
        // Before the first Show, disabling leaves the graphic where it is; after that, every
        // disable pushes it back.
        if(!isFirstOpen)
            BringButtonBack();
    }
    
    #endregion

    #region Public Methods
    
    public void Show()
    {
        // Show does nothing while isVisible is false. BringButtonBack clears the flag and
        // BringButtonFront sets it, but only when a SortingOrderAdjuster is present. On the first
        // Show the graphic is pushed back after this check has already passed.
        if (isVisible && gameObject!=null)
        {
            if (isFirstOpen)
            {
                BringButtonBack();
                isFirstOpen = false;
            }

            gameObject.SetActive(true);

            GetComponent<Animator>().enabled = true;

            GetComponent<Animator>().Play("Show");
        }
    }
    public void EaseOutComplete()
    {
        BringButtonBack();

        if (OnEaseOutComplete != null)
            OnEaseOutComplete(this);
    }

    public void EaseInComplete()
    {
        BringButtonFront();

        if (OnEaseInComplete != null)
            OnEaseInComplete(this);
    }

    public void BringButtonBack()
    {
        // With no graphic container nothing changes; with no order adjuster only the depth moves
        // and isVisible keeps its value. Back means local z 20 with order value -16, and front
        // means z -4 with value 32.
        if (!ActiveButtonGraphicContainer)
            return;

        var pos = ActiveButtonGraphicContainer.transform.localPosition;
        pos.z = 20f;
        ActiveButtonGraphicContainer.transform.localPosition = pos;

        if (!orderAdjuster)
            return;
        isVisible = false;
        orderAdjuster.value = -16;
        orderAdjuster.Adjust();
    }

    public void BringButtonFront()
    {
        if (!ActiveButtonGraphicContainer)
            return;

        var pos = ActiveButtonGraphicContainer.transform.localPosition;
        pos.z = -4f;
        ActiveButtonGraphicContainer.transform.localPosition = pos;

        if (!orderAdjuster)
            return;
        isVisible = true;
        orderAdjuster.value = 32;
        orderAdjuster.Adjust();
    }

    public void Hide()
    {
        GetComponent<Animator>().Play("Hide");

        // When the button is already sent back, the hidden notice is raised at once, without
        // waiting for HideComplete.
        if (!isVisible)
        {
            if (OnHideComplete != null)
                OnHideComplete(this);
        }
    }

    public void ShowComplete()
    {
        isInteractable = true;

        if (OnShowComplete != null)
            OnShowComplete(this);
    }

    public void SetHighlighted(bool isHighlighted)
    {
        if (highlightedObject != null)
            highlightedObject.SetActive(isHighlighted);
    }
    
    public void HideComplete()
    {
        GetComponent<Animator>().enabled = false;

        gameObject.SetActive(false);

        if (OnHideComplete != null)
            OnHideComplete(this);

        // This is cleared only after listeners have run, so OnHideComplete handlers still see the
        // button as interactable.
        isInteractable = false;
    }

    void Update()
    {
        // Input is read only between ShowComplete and HideComplete.
        if (!isInteractable)
            return;
        if (Input.GetMouseButtonDown(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastManager.instance.Raycast(ray, GetComponent<Collider2D>(), true, (_collider, additionalData) =>
            {

                var Click2dCollider = additionalData as Collider2D;
                
                // Records whether the press began on this collider; holding advances the timer
                // only in that case.
                IsHitThisCollider = Click2dCollider && Click2dCollider == _collider ? true : false;
                
            });
        }

        if (Input.GetMouseButton(0) && IsHitThisCollider)
        {
            NavigationButtonDebugPanelTime += Time.deltaTime;
            // The clock appears after about 0.455 seconds and fills by held time over 3.5; for
            // example, 1.75 seconds held shows half.
            if (clock && NavigationButtonDebugPanelTime > 0.455f)
            {
                clock.fillAmount = NavigationButtonDebugPanelTime/ NAV_BUTTON_DEBUG_OPEN_TIME;
            }
        }
        
        if (Input.GetMouseButtonUp(0))
        {
            var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            RaycastManager.instance.Raycast(ray, GetComponent<Collider2D>(), true, (_collider, additionalData) =>
            {
                var Click2dCollider = additionalData as Collider2D;

                // Only the release position decides the outcome, so a press that starts elsewhere
                // and ends here raises OnPress with a zero timer.
                if (Click2dCollider && Click2dCollider == _collider )
                {
                    if (NavigationDebugPanel && NavigationButtonDebugPanelTime >= NAV_BUTTON_DEBUG_OPEN_TIME)
                    {
                        NavigationDebugPanel.SetActive(!NavigationDebugPanel.activeSelf);
                    }
                    else
                    {
                        OnPress(this);
                    }
                }
                NavigationButtonDebugPanelTime = 0f;
            });

            IsHitThisCollider = false;
            if (clock)
            {
                clock.fillAmount = 0f;
            }
        }
    }

    public void Press()
    {
        OnPress(this);
    }

    #endregion
}

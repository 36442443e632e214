/*
 * Drives the connection to the social server and shows the outcome as one of two puzzle
 * animations. Start either authorizes at once or waits for friends to load, then connects the
 * shared NetProtocol, and its status event leads into InitApi. InitApi finds or creates the
 * SocialApi, starts its init, and checks again after half a second. When the success animation
 * ends, an existing social window is reused; otherwise the panel closes and its OnClose handler
 * pushes a new one. The isOffAnim flag records which outcome is showing and decides what closing
 * the panel or a click does.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using taltalia.interfaces;
using taltalia.network.data;

public class SocialConnectingPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject apiPrefab;

    [SerializeField]
    private GameObject puzzleOnObject;

    [SerializeField]
    private PuzzleOn puzzleOn;

    [SerializeField]
    private GameObject puzzleOffObject;

    [SerializeField]
    private PuzzleOff puzzleOff;

    [SerializeField]
    private Animator puzzleOffAnimator;

    [SerializeField]
    private Text puzzleOffText;

    private NetProtocol _protocol;
    private SocialApi socialApi;

    private InfoPanel infoPanelComponent;

    /// <summary>
    /// Start sets this to true before any result arrives, so a close before success opens no social
    /// window.
    /// </summary>
    private bool isOffAnim = false;

    void OnEnable()
    {
        infoPanelComponent.OnCloseAction += OnCloseAction;

        _protocol = NetProtocol.instance;
        _protocol.OnStatusChangedEvent += OnStatusChangedEvent;

        puzzleOffText.text = Strings.instance["SocialCommectionPanel_disconnected"];
        puzzleOffText.gameObject.SetActive(false);

        FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.ConnectionTimeout, OnErrorRecieved);

        // On the first enable socialApi is still null because only InitApi sets it. InitApi
        // subscribes these handlers itself when it instantiates the prefab.
        if (socialApi != null) // если вызван Init
        {
            socialApi.SocialEventHandler.OnPacketRecievedFromhandlerEvent += OnPacketRecievedEvent;
            socialApi.SocialEventHandler.OnErrorRecieved += OnErrorRecieved;
        }

        puzzleOn.AnimEnds += OnPuzzleOnEnds;
        puzzleOff.AnimEnds += OnPuzzleOffEnds;
    }

    void OnDisable()
    {
        infoPanelComponent.OnCloseAction -= OnCloseAction;
        // InitApi may have added this handler. Removing a handler that was never added does
        // nothing.
        infoPanelComponent.OnClose -= OpenSocialWindow;

        FBEngine.dispatcher.removeEventListener(FBEngine.FBEvents.ConnectionTimeout, OnErrorRecieved);

        if (socialApi != null) // если вызван Init
        {
            socialApi.SocialEventHandler.OnPacketRecievedFromhandlerEvent -= OnPacketRecievedEvent;
            socialApi.SocialEventHandler.OnErrorRecieved -= OnErrorRecieved;
        }

        puzzleOn.AnimEnds -= OnPuzzleOnEnds;
        puzzleOff.AnimEnds -= OnPuzzleOffEnds;

        _protocol.OnStatusChangedEvent -= OnStatusChangedEvent;
        // Start subscribes Authorize when the API could not be authorized yet.
        SocialManager.instance.OnFriendsLoaded -= Authorize;
    }

    void Awake()
    {
        infoPanelComponent = GetComponent<InfoPanel>();
    }

    void Start()
    {
        // The two-argument Vector3 constructor sets z to 0. The panel moves down one unit and is
        // placed at z = 0.
        Vector3 tmp = new Vector3(this.transform.position.x, this.transform.position.y - 1);
        this.transform.position = tmp;

        isOffAnim = true;

        infoPanelComponent.closeOnRelease = false;
        infoPanelComponent.IsNonCloseByTouch = false;

        // If the user is not logged in, nothing started here calls Authorize later.
        if (SocialApi.canBeAuthorized()) Authorize();
        else
        {
            SocialManager.instance.OnFriendsLoaded += Authorize;
            if (SocialManager.instance.IsLoggedIn && SocialManager.instance.IsFriendsLoaded == false) SocialManager.instance.LoadFriends();
        }
    }

    void Authorize()
    {
        // A connect attempt reports back through OnStatusChangedEvent, which calls InitApi when
        // the connection succeeds.
        if (_protocol.isConnected == false )
        {
            Debug.Log("_protocol.connect();");
            _protocol.connect();
        }
        else
        {
           InitApi();
        }
    }

    void Update()
    {
        // Each click starts its own five-second coroutine, and the first one to finish hides the
        // text. For example, clicks at 0 s and 4 s hide it at 5 s.
        if (Input.GetMouseButtonDown(0) && isOffAnim) 
        {
            puzzleOffText.gameObject.SetActive(true);
            StartCoroutine(ShowDisconnectMesssage());
        }
    }

    void OnStatusChangedEvent(bool isConnected)
    {
        if (isConnected) InitApi();
        else ShowPuzzleOff();
    }

    void OnPacketRecievedEvent(IData packet)
    {
        if (packet is AuthResponseData)
        {
            ShowPuzzleOn();
        }
    }

    /// <summary>
    /// Unlike ShowPuzzleOff, this handler leaves isOffAnim unchanged.
    /// </summary>
    void OnErrorRecieved()
    {
        Debug.Log("Error from server");

        puzzleOnObject.SetActive(false);
        puzzleOffObject.SetActive(true);
        puzzleOff.StartAnim();
    }

    void OnPuzzleOnEnds()
    {
        FindOrCreateScrollWindow();
    }

    void OnPuzzleOffEnds()
    {
        // Unhooking first means that closing after a failure pushes no social window.
        infoPanelComponent.OnClose -= OpenSocialWindow;
        infoPanelComponent.Close();
    }

    void ShowPuzzleOff()
    {
        isOffAnim = true;

        puzzleOnObject.SetActive(false);
        puzzleOffObject.SetActive(true);
        puzzleOff.StartAnim();
    }

    void ShowPuzzleOn()
    {
        isOffAnim = false;

        puzzleOnObject.SetActive(true);
        puzzleOffObject.SetActive(false);
        puzzleOn.StartAnim();
    }

    void OnCloseAction()
    {
        if(isOffAnim == false)
        {
            FindOrCreateScrollWindow();
        }
        else
        {
            infoPanelComponent.OnClose -= OpenSocialWindow;
            infoPanelComponent.Close();
        }
    }

    void InitApi()
    {
        // This makes the later Close() open the social window.
        infoPanelComponent.OnClose += OpenSocialWindow;

        socialApi = FindObjectOfType<SocialApi>();

        if (socialApi == null)
        {
            GameObject api = (GameObject)Object.Instantiate(apiPrefab);
            socialApi = api.GetComponent<SocialApi>();
            socialApi.SocialEventHandler.OnPacketRecievedFromhandlerEvent += OnPacketRecievedEvent;
            socialApi.SocialEventHandler.OnErrorRecieved += OnErrorRecieved;
        }

        // Without authorization, init is sent and the AuthResponseData packet triggers
        // ShowPuzzleOn. An API that is already authorized shows success at once.
        if (socialApi.isAuthorized == false) socialApi.init(_protocol);
        else ShowPuzzleOn();

        StartCoroutine(waitForAuth(0.5f));
    }

    System.Collections.IEnumerator waitForAuth(float delay)
    {
        // After the delay, an authorized API closes the panel, and OnClose then opens the window.
        // Otherwise the success animation plays anyway.
        yield return new WaitForSeconds(delay);

        if(socialApi.isAuthorized)  // если сервер init прислал
        {
            CreateSocialWindowAndClose();
        }
        else // если сервер init не прислал
        {
            ShowPuzzleOn();
        }
    }

    /// <summary>
    /// The window is created by OpenSocialWindow, which runs from the OnClose subscription that
    /// InitApi added.
    /// </summary>
    void CreateSocialWindowAndClose()
    {
        infoPanelComponent.Close();
    }

    void OpenSocialWindow(InfoPanel panel)
    {
        // The window content is looked up by name, its navigation is wired into the scroll window,
        // and it is marked as server-logged.
        ScrollWindow scrollWindowcomponent = App.instance.windowManager.PushScrollWindow("SocialWindowContent", null);

        SocialWindowContent content = scrollWindowcomponent.content.GetComponent<SocialWindowContent>();

        scrollWindowcomponent.SetNavigation(content.navigation);

        content.IsServerLogged = true;
    }

    void FindSocialWindowAndClose(SocialWindowContent content)
    {
        // An open window already exists, so the handler is removed to avoid pushing a second one.
        // The existing window is then rewired and its Start is called again.
        infoPanelComponent.OnClose -= OpenSocialWindow;
        infoPanelComponent.Close();

        ScrollWindow scrollWindowcomponent = FindObjectOfType<ScrollWindow>();
        scrollWindowcomponent.SetNavigation(content.navigation);
        content.IsServerLogged = true;
        content.Start();
    }

    void FindOrCreateScrollWindow()
    {
        SocialWindowContent social = FindObjectOfType<SocialWindowContent>();
        if (social)
        {
            FindSocialWindowAndClose(social);
        }
        else
        {
            CreateSocialWindowAndClose();
        }
    }

    IEnumerator ShowDisconnectMesssage()
    {
        yield return new WaitForSeconds(5);
        puzzleOffText.gameObject.SetActive(false);
    }
}

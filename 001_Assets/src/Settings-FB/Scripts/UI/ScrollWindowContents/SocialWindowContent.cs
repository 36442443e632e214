/*
 * Scroll window content for the social screen, hosting four tabs: gifts, invites, collections and
 * power basket. When the player is logged in to the server, Start grants any first-login reward
 * and picks the starting tab. It opens gifts if any friend has a gift available; otherwise it
 * hides the first navigation button and opens invites. It then finds the SocialApi and hands it to
 * every tab. When not logged in, only the Facebook access message and button are shown. Opening or
 * closing the window, and switching tabs, show or hide the collection wheel counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class SocialWindowContent : ScrollWindowContent
{
	public bool IsServerLogged = false;

	[SerializeField]
	private Text WindowTitle;

	[SerializeField]
	private GiftsTab GiftsTab;

	[SerializeField]
	private InviteTab InvitesTab;

	[SerializeField]
	private CollectionsTab CollectionsTab;

	[SerializeField]
	private PowerBasketTab PowerBasketTab;

	[SerializeField]
	private Text NoFacebookMessage;

	[SerializeField]
	private FacebookButton facebookButton;

	private SimpleGUILocalizer localizer;
	private SocialApi socialApi;
	private ISocialTab[] tabs;

	/// <summary>
	/// Order matches the tabs array built in Awake, so one tab index selects both the tab and its
	/// localized title key.
	/// </summary>
	private readonly string[] Titles = new string[]{ "Gifts",
													 "Invite",
													 "Collections",
													 "BasketOfPower"
	};

    public delegate void ShowNavigation(WindowRoll roll);
    /// <summary>
    /// Starts with a no-op handler so Invoke works even with no subscribers.
    /// </summary>
    public static event ShowNavigation Shownav = roll => { };

    void OnDestroy()
    {
        if(IsServerLogged)
        {
            if (socialApi != null && socialApi.SocialEventHandler != null)
            {
                socialApi.SocialEventHandler.OnErrorRecieved -= OnErrorRecieved;
                socialApi.SocialEventHandler.OnStatusChangedEvent -= OnStatusChangedEvent;
            }
        }
        // Runs whether or not the player was logged in. Destroy on a component removes only the
        // SocialApi component, not its GameObject.
        destroySocialApi();
    }

	void OnEnable()
	{
		navigation.OnButtonPress += OnNavigationButtonPress;
        FBEngine.dispatcher.addEventListener(FBEngine.FBEvents.AllFriendsLoaded, AllFriendsLoaded);

		OnWindowOpenComplete += OnWindowOpened;

		OnStartClosing += OnClosingStarted;
	}


	void OnDisable()
	{
		navigation.OnButtonPress -= OnNavigationButtonPress;
        FBEngine.dispatcher.removeEventListener(FBEngine.FBEvents.AllFriendsLoaded, AllFriendsLoaded);

		OnWindowOpenComplete -= OnWindowOpened;
		
		OnStartClosing -= OnClosingStarted;
	}

	void OnWindowOpened(ScrollWindowContent content)
	{
		this.CollectionsTab.StartShowingNumbers();
	}

	void OnClosingStarted(ScrollWindowContent content)
	{
		this.CollectionsTab.StartHidingNumbers();
	}

    void AllFriendsLoaded(CEvent e)
    {
        InfoPanelsManager.instance.ShowInfoPanel("SocialConnectingPanel",Vector3.zero,true,false);
    }

    void Awake()
	{
		localizer = GetComponent<SimpleGUILocalizer>();
		tabs = new ISocialTab[Titles.Length];
		tabs[0] = GiftsTab;
		tabs[1] = InvitesTab;
		tabs[2] = CollectionsTab;
		tabs[3] = PowerBasketTab;
	}

	public void Start()
	{
		if (IsServerLogged)
        {
			if (SocialFirstLogin.IsFirstLogin()) {
				SocialFirstLogin.SetFirstLoginAndGetReward();
			}
            SelectInitialTab();

            Shownav.Invoke(null);

			AddSocialApi();
		} else {
			ShowAccessFacebookMessage(true);
		}
	}

	void SelectInitialTab()
	{
		bool ifgiftsExist = (Profile.instance.socialProfile.serverFriends.Find(x => x.IsGiftAvailable) != null) ? true : false;

		if (ifgiftsExist) ShowTab((int)NAVIGATION_TAB.GIFTS);
		else 
		{
			RemoveFirstButton(); 
			ShowTab((int)NAVIGATION_TAB.INVITES); 
		}
		
	}
	
	void RemoveFirstButton()
	{
		navigation.buttonContainers[0].SetActive(false);
	}


	protected override void initContentForTab(int tabIndex)
	{
		if(navigation != null) 
		{
			navigation.selectedButtonIdx = tabIndex;
			for (int i = 0; i < navigation.icons.Length; i++)
			{
				navigation.icons[i].transform.localScale = Vector3.one * (i == tabIndex ? 0.9f : 0.9f);
			}
		}

		ShowTabTitle(tabIndex);
		// Every tab is hidden first and only the chosen one is then enabled, so exactly one tab is
		// visible; this also turns off the Facebook message.
		ShowAccessFacebookMessage(false);

		tabs[tabIndex].SetActive(true);
	}

	void OnNavigationButtonPress(NavigationButton button)
	{
		this.CollectionsTab.StartHidingNumbers();

		ChangeTab(button.index);
	}
	
	void ShowTabTitle(int tabIndex)
	{
		// The key is the localizer's prefix plus the English tab name, e.g. prefix + "Collections"
		// for index 2.
		string titleLocStr = localizer.localizationPrefix + Titles[tabIndex];
		string title = Strings.instance[titleLocStr];
		WindowTitle.text = title;
	}



	void OnStatusChangedEvent(bool isConnected)
	{
		if (isConnected == false) Debug.Log("Dissconnected");
	}

	void OnErrorRecieved()
	{
		Debug.Log("Get error from server");
	}

	void ShowAccessFacebookMessage(bool isShow)
	{
		foreach (ISocialTab tab in tabs)
		{
			tab.SetActive(false);
		}

		NoFacebookMessage.gameObject.SetActive(isShow);
		facebookButton.gameObject.SetActive(isShow);
	}

	void AddSocialApi()
	{
		// Takes the first SocialApi found in the scene. Handlers added here are removed in
		// OnDestroy only when IsServerLogged is true, which matches the condition in Start.
		socialApi = FindObjectOfType<SocialApi>();

		socialApi.SocialEventHandler.OnErrorRecieved += OnErrorRecieved;
		socialApi.SocialEventHandler.OnStatusChangedEvent += OnStatusChangedEvent;

		foreach (ISocialTab tab in tabs)
		{
			tab.GetSocialApi(socialApi);
		}
	}

    void destroySocialApi()
    {
        Destroy(socialApi);
    }


}

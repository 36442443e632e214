/*
 * Creates, tracks and removes UI windows under four layer transforms, and runs the screen
 * transitions between windows and scenes. Pops are only queued, and OnUpdate destroys them at the
 * end of each frame, so OnUpdate must be called every frame. The same method drives a fade swap
 * between two windows and scene loads. A scene load first switches to the "Empty" scene and then
 * loads the target asynchronously, with activation held back until the loading window allows it.
 * Only one fade or scene load can run at a time, which canPushScene exposes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Holoville.HOTween;
using UnityEngine.UI;

public enum SceneLoadingType : byte { Progress = 0, Animation = 1 };

public class WindowManager
{
	/// <summary>
	/// Holds the loading window shared by both kinds of transition, plus the name of the scene or
	/// fade animation it plays.
	/// </summary>
	private class BaseLoading
	{
        public Window loadingProgressWindow;
        public BaseLoadingWindow loadingWindow;
        public string name;
        public SceneLoadingType loadingType;
    }

    private class LoadingWindowData : BaseLoading
    {
       public GameObject popWindowInFade;        
       public string pushWindowInFadeName;
    }

    /// <summary>
    /// Per-load state that persists across frames; oldSceneRemoved records whether the switch to
    /// "Empty" has already happened.
    /// </summary>
    private class LoadingSceneData : BaseLoading
    {
        public AsyncOperation loadOp;
        public LoadingProgress loadingProgress;
        public BattleLoadingFader animationFader;
        public OnSceneReady onSceneReady;
        public bool oldSceneRemoved;
    }
    
    public delegate void OnSceneReady(string name);
    public OnSceneReady OnSceneRequested;
    public delegate void ScrollWindowEventHandler(ScrollWindow window);
    public event ScrollWindowEventHandler OnScrollWindowOpen;
    public delegate void WindowEventHandler(Window window);
    public event WindowEventHandler OnWindowClose;

	private const string guiContentPath = "GUI/Windows/";

    private List<string> _fadeWindowNames;
    private LoadingWindowData _loadingWindowFade;
	private LoadingSceneData _loadingScene;
	private HashSet<Window> _windows = new HashSet<Window>();
    private Transform[] _windowLayers;
    private bool _isSceneLoaded = true;
    
    public static void Init()
    {
    }
	
	public WindowManager(GameObject root)
	{
        // The slots are indexed by casting WindowLayer, and each layer transform is found as a
        // direct child of root named after its enum value; a missing child leaves a null slot.
        _windowLayers = new Transform[4];

        _fadeWindowNames = new List<string>() { "City", "Map1", "Map2", "Map3", "MapRaid", "Raid", "Pve", "ShipYard", "Shipyard" };

        for (int i = 0; i < 4; i++)
        {
            WindowLayer layer = (WindowLayer)i;
            _windowLayers[i] = root.transform.FindChild(layer.ToString());
        }
	}

	public Window PushWindow(string name, WindowLayer layer = WindowLayer.Interface)
	{
		// Unused assets are released on every push, before the new window loads its content.
		Resources.UnloadUnusedAssets();

		Window window = new Window();
		_windows.Add(window);
		
		window.Create(name, Layer(layer));
		window.OnPushed();

		return window;
	}

    public Window PushOkCancelDialog(string text, OkCancelDialogEventHandler OnOkClick = null, OkCancelDialogEventHandler OnCancelClick = null)
    {
        Window window = PushWindow("OkCancelDialog", WindowLayer.Top);
        OkCancelDialog okCancelDialog = window.Object.GetComponent<OkCancelDialog>();
        okCancelDialog.text = text;
        if (OnOkClick != null)
        {
            okCancelDialog.OnOkClick += OnOkClick;
        }

        if (OnCancelClick != null)
        {
            okCancelDialog.OnCancelClick += OnCancelClick;
        }

        return window;
    }

    /// <summary>
    /// At most one scroll window can be open, and a second request returns null. Tablets and
    /// Windows players get the full prefab; other devices try the "Small" variant first.
    /// </summary>
    public ScrollWindow PushScrollWindow(string contentName, object additionalData = null)
    {
        if (ScrollWindow.instance != null)
        {
            return null;
        }

        SoundManager.instance.playEffect(SoundID.clickMenu);
        Window window = PushWindow("ScrollWindow", WindowLayer.Top);
        ScrollWindow scrollWindow = window.Object.GetComponent<ScrollWindow>();

        GameObject prefabWindow = null;
        if (Device.IsTablet() || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            prefabWindow = GameObject.Instantiate(Resources.Load<GameObject>(guiContentPath + contentName));
        }
        else
        {
            try
            {
                prefabWindow = GameObject.Instantiate(Resources.Load<GameObject>(guiContentPath + contentName + "Small"));
            }
            catch (System.Exception)
            {
                // Resources.Load returns null for a missing "Small" prefab, and the exception from
                // instantiating null sends control here to the full-size prefab.
                prefabWindow = GameObject.Instantiate(Resources.Load<GameObject>(guiContentPath + contentName));
            }
        }
        
        scrollWindow.SetContent(prefabWindow, additionalData);

        if (OnScrollWindowOpen != null)
        {
            OnScrollWindowOpen(scrollWindow);
        }

        return scrollWindow;
    }
    
	/// <summary>
	/// Only windows this manager created are accepted. The window stays in _windows, so GetWindow
	/// can still find it until RemovePopWindows destroys it at the end of OnUpdate.
	/// </summary>
	public void PopWindow(Window window, string PopType = "PopTypeClose")
	{
        if (_windows.Contains(window))
        {
            _waitingForPop.Add(new WaitPopData() { wnd = window, popType = PopType});
		}
	}

    public void ShowWindow(string windowName)
    {
        Window window = GetWindow(windowName);
        if (window != null)
        {
            window.Object.SetActive(true);
        }
    }

    public void HideWindow(string windowName)
    {
        Window window = GetWindow(windowName);
        if (window != null)
        {
            window.Object.SetActive(false);
        }
    }

	/// <summary>
	/// Returns the first window with a matching name; HashSet order is not defined, so with
	/// duplicate names any of them may come back.
	/// </summary>
	public Window GetWindow(string windowName)
	{
		foreach(Window window in _windows)
		{
			if (window.Name == windowName)
			{
				return window;
			}
		}

		return null;
	}

    /// <summary>
    /// Starts a fade swap only when no other transition is running and the animation name is in
    /// _fadeWindowNames; other names push nothing. The actual pop and push happen later in
    /// FadeTransitionLoadingWindow, once the loading window reports its fade-in complete.
    /// </summary>
    public void ShowFadePopAndPushWindow(string transitionAnimationName, GameObject popWindow, string pushWindowName, string loadingWindowName = "")
    {
        if (_loadingWindowFade != null || _loadingScene != null)
        {
            return;
        }

        if (_fadeWindowNames.Contains(transitionAnimationName))
        {
            if (loadingWindowName == string.Empty)
            {
                loadingWindowName = "LoadingWindow";
            }

            _loadingWindowFade = new LoadingWindowData();
            _loadingWindowFade.loadingProgressWindow = PushWindow(loadingWindowName, WindowLayer.Top);
            _loadingWindowFade.loadingWindow = _loadingWindowFade.loadingProgressWindow.Object.GetComponent<BaseLoadingWindow>();
            _loadingWindowFade.loadingWindow.windowLoadingName = transitionAnimationName;
            _loadingWindowFade.pushWindowInFadeName = pushWindowName;
            _loadingWindowFade.popWindowInFade = popWindow;
        }        
    }
 
	/// <summary>
	/// Loads the "Menu" scene and, when it is ready, opens the window for the profile's current
	/// episode.
	/// </summary>
	public void ReturnToMap()
	{
        App.instance.windowManager.PushScene("Menu",
            (string name) =>
            {
                int episodeID = Profile.instance.Episode;
                int arenaEpisode = 6;
                int raidEpisode = 11;
                int shipYardEpisode = 12;
                bool pushed = false;
                
                if (episodeID == raidEpisode)
                {
                    TimeSlot raidSlot = Profile.instance.raidTimeSlot;
                    // A raid slot that is missing or has under 10 seconds left marks the request
                    // as handled, so neither the raid window nor the map below is opened.
                    if (raidSlot == null || raidSlot.restSeconds < 10)
                    {
                        pushed = true;
                    }

                    if (!pushed)
                    {
                        bool lastRaidComplete = true;
                        // Checks raid maps currentRaidMap + 1 to + 9, so currentRaidMap 20 checks
                        // 21 to 29. Any existing level among them that is not Completed stops the
                        // scan, and the normal map path is used.
                        for (int i = 1; i <= 9; i++)
                        {
                            int raidID = Profile.instance.currentRaidMap + i;

                            for (int p = 0; p < Profile.instance.Raidlevels.Length; p++)
                            {
                                RaidLevelProfile raidLevel = Profile.instance.Raidlevels[p];
                                if (raidLevel.data.id == raidID && raidLevel.state != AdventureState.Completed)
                                {
                                    lastRaidComplete = false;
                                    break;
                                }
                            }

                            if (!lastRaidComplete)
                            {
                                break;
                            }
                        }

                        if (lastRaidComplete)
                        {
                            ArenaScreen arenaScreen = GameObject.FindObjectOfType<ArenaScreen>();
                            if (arenaScreen != null)
                            {
                                PopWindow(arenaScreen.gameObject);                                
                            }

                            App.instance.windowManager.PushWindow("City", WindowLayer.Interface);

                            City cityWindow = GameObject.FindObjectOfType<City>();
                            ScrollWindow raidWindow = App.instance.windowManager.PushScrollWindow("RaidWindowContent");
                            raidWindow.content.GetComponent<RaidWindowContent>().map = cityWindow;
                            pushed = true;
                        }
                    }
                }

                // Maps the episode to a window name, e.g. episode 2 gives "Map2". The arena
                // episode gets no window here; for every other name any open ArenaScreen is popped
                // first.
                if (!pushed)
                {
                    string layerInfo = string.Empty;
                    if (episodeID == arenaEpisode)
                    {
                        layerInfo = "ArenaScreen";
                    }
                    else if (episodeID == raidEpisode)
                    {
                        layerInfo = "MapRaid";
                    }                
                    else if (episodeID == shipYardEpisode)
                    {
                        layerInfo = "ShipYard";
                    }
                    else
                    {
                        layerInfo = "Map" + episodeID;
                    }

                    if (layerInfo != "ArenaScreen")
                    {
                        ArenaScreen arenaScreen = GameObject.FindObjectOfType(typeof(ArenaScreen)) as ArenaScreen;
                        if (arenaScreen != null)
                        {
                            PopWindow(arenaScreen.gameObject);                            
                        }
                        App.instance.windowManager.PushWindow(layerInfo, WindowLayer.Interface);
                    }
                }
            }
        );        
	}
    
    public bool canPushScene
    {
        get
        {
            return _loadingWindowFade == null && _loadingScene == null;
        }
    }

	/// <summary>
	/// "Ship" uses the animation path, which keeps the old windows until the loading window has
	/// faded in. Every other scene clears all windows at once and shows "LoadingBattle" for "Game"
	/// or "LoadingProgress" otherwise.
	/// </summary>
	public void PushScene(string sceneName, OnSceneReady onSceneReady = null)
	{
        if (!canPushScene)
        {
            Debug.LogError("Attempt load scene during loading other");
            return;
        }

        _loadingScene = new LoadingSceneData();
        _loadingScene.oldSceneRemoved = false;

        _loadingScene.onSceneReady = onSceneReady;

        _loadingScene.name = sceneName;

        if (sceneName == "Ship")
        {
            _loadingScene.loadingProgressWindow = PushWindow("LoadingWindow", WindowLayer.Top);
            _loadingScene.loadingWindow = _loadingScene.loadingProgressWindow.Object.GetComponent<LoadingWindow>();
            _loadingScene.loadingWindow.windowLoadingName = sceneName;
            _loadingScene.loadingType = SceneLoadingType.Animation;
            _isSceneLoaded = false;
        }
        else
        {
            // Runs before the progress window is pushed, so the new loading window is not caught
            // by the clear.
            RemoveOldWindowOnProgressLoading();

            if (sceneName == "Game")
            {
                _loadingScene.loadingProgressWindow = PushWindow("LoadingBattle", WindowLayer.Top);
                _loadingScene.animationFader = _loadingScene.loadingProgressWindow.Object.GetComponent<BattleLoadingFader>();
            }
            else
            {
                _loadingScene.loadingProgressWindow = PushWindow("LoadingProgress", WindowLayer.Top);
                _loadingScene.loadingProgress = _loadingScene.loadingProgressWindow.Object.GetComponent<LoadingProgress>();
            }

            _loadingScene.loadingType = SceneLoadingType.Progress;
        }
		switch (sceneName)
		{
			case "Game":
				SoundManager.instance.stopCurrentMusic();
				break;
		}
	}

    /// <summary>
    /// Queues every tracked window for destruction and detaches all layer children at once, so
    /// nothing old stays visible during loading. Because childCount shrinks with each detach, index
    /// 0 is taken until the layer is empty.
    /// </summary>
    private void RemoveOldWindowOnProgressLoading()
    {
        foreach (Window wnd in _windows)
        {
            this.PopWindow(wnd);
        }

        for (int i = 0; i < _windowLayers.Length; i++ )
        {
            Transform layer = _windowLayers[i];
            if (layer != null)
            {
                while (layer.childCount > 0)
                {
                    layer.GetChild(0).SetParent(null);
                }
            }
        }
    }

    /// <summary>
    /// Queues every window except the current loading window. It walks each layer backwards because
    /// detaching a child shifts the indices after it, and it keeps any child carrying a
    /// LoadingWindow.
    /// </summary>
    private void RemoveOldWindowsOnAnimationLoading()
    {
        foreach (Window wnd in _windows)
        {
            if (wnd != _loadingScene.loadingProgressWindow)
            {
                this.PopWindow(wnd);
            }
        }

        for (int i = 0; i < _windowLayers.Length; i++)
        {
            Transform layer = _windowLayers[i];
            if (layer != null)
            {
                for (int j = layer.childCount - 1; j >= 0; --j)
                {
                    if (layer.GetChild(j).GetComponent<LoadingWindow>() == null)
                    {
                        layer.GetChild(j).SetParent(null);
                    }
                }
            }
        }
    }
	
	/// <summary>
	/// The fade is advanced before scene loading, and queued pops are applied last, so windows
	/// popped anywhere in this frame are destroyed before it ends.
	/// </summary>
	public void OnUpdate()
	{
        if (_loadingWindowFade != null)
        {
            FadeTransitionLoadingWindow();
        }

        if (_loadingScene != null)
        {
            LoadScene();
        }
        else
        {
            ProcessEvents();
        }		

        RemovePopWindows();
	}

    private void LoadScene()
    {
        if (_loadingScene.loadingType == SceneLoadingType.Progress)
        {
            ProgressLoadingScene();
        }
        else // SceneLoadingType.Animation 
        {
            AnimationLoadingScene();
        }
    }

    /// <summary>
    /// Fade-out is tested first: once it finishes, the loading window is popped and the fade state
    /// is cleared, which lets canPushScene return true again.
    /// </summary>
    private void FadeTransitionLoadingWindow()
    {
        if (_loadingWindowFade.loadingWindow.IsFadeOutComplete())
        {
            this.PopWindow(_loadingWindowFade.loadingProgressWindow);

            _loadingWindowFade = null;
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        else if (_loadingWindowFade.loadingWindow.IsFadeInComplete())
        {
            if (_loadingWindowFade.popWindowInFade != null)
            {
                PopWindow(_loadingWindowFade.popWindowInFade);
                PushWindow(_loadingWindowFade.pushWindowInFadeName, WindowLayer.Interface);
            }
        }
    }

    /// <summary>
    /// The first call only switches to "Empty" and returns, so the asynchronous load starts on a
    /// later OnUpdate, after the old scene is gone.
    /// </summary>
    private void ProgressLoadingScene()
    {
        if (!_loadingScene.oldSceneRemoved)
        {
            LoadEmptyScene();
            return;
        }

        ConfigureAsyncOperation();
        ProgressLoading();
    }

    private void AnimationLoadingScene()
    {
        if (_loadingScene.loadingWindow.IsFadeInComplete())
        {                    
            if (!_loadingScene.oldSceneRemoved)
            {
                RemoveOldWindowsOnAnimationLoading();
                LoadEmptyScene();
                return;
            }
            ConfigureAsyncOperation();

            LoadingAnimation();
        }
    }

    private void LoadEmptyScene()
    {
        SceneManager.LoadScene("Empty");        
        _loadingScene.oldSceneRemoved = true;
    }

    /// <summary>
    /// Runs its body once per load, guarded by loadOp being null. It clears the loaders and memory,
    /// announces the scene through OnSceneRequested, and starts the load with activation held back.
    /// </summary>
    private void ConfigureAsyncOperation()
    {
        if (_loadingScene.loadOp == null)
        {
            SpriteLoader.instance.clear();
            ObjectLoader.instance.clear();

            Resources.UnloadUnusedAssets();
            System.GC.Collect();

            if (OnSceneRequested != null)
            {
                OnSceneRequested(_loadingScene.name);
            }        
            _loadingScene.loadOp = Application.LoadLevelAsync(_loadingScene.name);            
            _loadingScene.loadOp.allowSceneActivation = false;
        }
    }

    private void ProgressLoading()
    {
        if (_loadingScene.loadingProgress != null)
        {
            // Unity's asynchronous load stops at 0.9 while activation is held, so dividing by 0.9
            // spreads the bar over 0..1; progress 0.45 shows as 0.5.
            _loadingScene.loadingProgress.SetProgress(_loadingScene.loadOp.progress / 0.9f);
        }

        if (_loadingScene.loadOp.progress >= 0.9f)
        {
            if (!_loadingScene.loadOp.allowSceneActivation)
            {
                // For "Game" the battle fader decides when activation may begin; without a fader
                // it begins as soon as loading reaches 0.9.
                if (_loadingScene.animationFader != null)
                {
                    if (_loadingScene.animationFader.CanCutAnimation())
                    {
                        AllowSceneActivation();
                    }
                }
                else
                {
                    AllowSceneActivation();
                }                
            }
            else if (_loadingScene.loadOp.isDone)
            {
                if (_loadingScene.onSceneReady != null)
                {
                    _loadingScene.onSceneReady(_loadingScene.name);
                }
                Time.timeScale = 1.0f;
                PopCompletedLoadingWindow();
            }
        }
    }

    private void AllowSceneActivation()
    {
        _loadingScene.loadOp.allowSceneActivation = true;
    }

    /// <summary>
    /// On the first frame that the window allows it, activation is switched on. On a later frame,
    /// once the load is done, the fade is closed and the window and caller are told. After that
    /// _isSceneLoaded routes each frame to the fade-out check, which ends the load.
    /// </summary>
    private void LoadingAnimation()
    {
        if (_loadingScene.loadingWindow.CanLoadScene() && !_isSceneLoaded)
        {
            if (!_loadingScene.loadOp.allowSceneActivation)
            {
                _loadingScene.loadOp.allowSceneActivation = true;
            }
            else
            {
                if (_loadingScene.loadOp.isDone)
                {
                    _loadingScene.loadingWindow.CloseFadeAnimation();
                    _isSceneLoaded = true;
                    _loadingScene.loadingWindow.canReleaseAnim = _isSceneLoaded;
                    if (_loadingScene.onSceneReady != null)
                    {
                        _loadingScene.onSceneReady(_loadingScene.name);
                    }
                }
            }
        }
        else if (_loadingScene.loadingWindow.IsFadeOutComplete())
        {
            PopCompletedLoadingWindow();
        }
    }

    /// <summary>
    /// Clearing _loadingScene makes canPushScene true again and switches OnUpdate back to
    /// ProcessEvents.
    /// </summary>
    private void PopCompletedLoadingWindow()
    {
        this.PopWindow(_loadingScene.loadingProgressWindow);
        _loadingScene = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    
    private class WaitPopData
    {
        public Window wnd;
        public string popType;
    };
    private List<WaitPopData> _waitingForPop = new List<WaitPopData>();

	/// <summary>
	/// Each queued window is notified with its pop type, destroyed and removed from _windows before
	/// OnWindowClose fires; the queue is cleared only after all of them are done.
	/// </summary>
	private void RemovePopWindows()
	{
        if (_waitingForPop.Count > 0)
        {
            foreach (WaitPopData data in _waitingForPop)
            {
                data.wnd.OnPoped(data.popType);
                data.wnd.Destroy();
                _windows.Remove(data.wnd);

                if (OnWindowClose != null)
                {
                    OnWindowClose(data.wnd);
                }
            }

            _waitingForPop.Clear();
        }
	}

	public bool HaveAnyWindow
	{
		get { return _windows.Count > 0; }
	}
	
	public int WindowsCount
	{
		get { return _windows.Count; }
	}

	/// <summary>
	/// Relies on WindowLayer values 0 to 3 matching the slots filled in the constructor.
	/// </summary>
	private Transform Layer(WindowLayer layer)
	{
		return _windowLayers[(int)layer];
	}	

	/// <summary>
	/// Finds the managed Window through the object's WindowInfo component; objects without one, or
	/// without a linked Window, are ignored.
	/// </summary>
	public static void PopWindow(GameObject obj, string PopType = "PopTypeClose")
	{
		WindowInfo wnd = obj.GetComponent<WindowInfo>();
		if (wnd != null && wnd.Window != null)
		{
			App.instance.windowManager.PopWindow(wnd.Window, PopType);
		}
	}

	private void ProcessEvents()
	{
	}
}

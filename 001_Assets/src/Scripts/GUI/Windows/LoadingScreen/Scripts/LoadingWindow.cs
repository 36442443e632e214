/*
 * Generic loading screen built on a fade animator. Start scales the container to the screen and
 * picks a mode from windowLoadingName: scene loading for Game, Ship or Menu, no transition for
 * ShipYard, Shipyard or City, and a coin flip for window loading otherwise. In either transition
 * mode a prefab is loaded from Resources, kept inactive and shown over three Update steps once the
 * fade-in completes. Update then waits for the moving element to stop. With no transition, the
 * fade-out starts right after the fade-in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoadingWindow : BaseLoadingWindow 
{
	/// <summary>
	/// Pairs a prefab name under Resources with the sound played when that prefab is loaded.
	/// </summary>
	private class AnimationParam 
	{
		public string name;
		public SoundID soundId;
	}

	private static class AnimationName
	{
		public const string map1 = "Zagruzka1_3";
		public const string map2 = "Zagruzka1_1";
		public const string map3 = "Zagruzka1_2";
		public const string mapRaid = "Zagruzka1_4";
		public const string raid = "Zagruzka2_1";
		public const string game = "Zagruzzka5_1";
		public const string ship = "Zagruzka3_1";
		public const string arena = "Zagruzzka4_1";
	}

	private static class AnimationSound
	{
		public const SoundID map1 = SoundID.loaderScene1;
		public const SoundID map2 = SoundID.loaderScene2;
		public const SoundID map3 = SoundID.loaderScene3;
		public const SoundID mapRaid = SoundID.loaderScene4;
		public const SoundID raid = SoundID.loaderScene5;
		public const SoundID game = SoundID.loaderScene6;
		public const SoundID ship = SoundID.loaderScene7;
		public const SoundID arena = SoundID.loaderScene8;
	}

	public Transform container;
    public Animator fadeAnimator;

	private bool _didEnterBackground = false;
	private GameObject _anim;
    private Animator _loadingAnimator;

    /// <summary>
    /// Reference height-to-width ratio that ScaleAnimation compares the screen against.
    /// </summary>
    private float _originalRatio = 0.7497219f;
	private FadeAnimation _fadeAnimation;
	public FadeAnimation fadeAnimation { get { return _fadeAnimation; } }
	private LoadingMovingElement _loadingMovingElement;

	private bool _canLoadScene = false;
	private bool _isSceneLoading = false;
	private bool _isWindowLoading = false;
	private bool _isFadeOutStarted = false;
	/// <summary>
	/// Step counter for Update. Step 0 waits for the prefab and the fade-in, step 1 positions and
	/// tunes the prefab, step 2 activates it, and from 3 on nothing more happens.
	/// </summary>
	private int showingFrame = 0;

	void Awake()
    {
		_fadeAnimation = fadeAnimator.GetComponent<FadeAnimation>();
		// FadeAnimation's fade-out completion is forwarded as this window's OnFadeOutComplete
		// event.
		_fadeAnimation.OnFadeOutComplete += FadeOutComplete;
	}

    void Start()
    {
        ScaleAnimation();

        List<string> sceneNames = new List<string>() 
        { 
            "Game", 
            "Ship", 
            "Menu"
        };

        List<string> windowNames = new List<string>()
        {
            "ShipYard",
            "Shipyard",
            "City"
        };

		// Scene names are checked first. For example, Map1 is in neither list and gets window
		// loading on a 50% roll, while City never gets a transition.
		if(sceneNames.Contains(windowLoadingName)) _isSceneLoading = true;
		else if(!windowNames.Contains(windowLoadingName)) _isWindowLoading = UnityEngine.Random.Range(0, 2) == 0;
		if(_isWindowLoading || _isSceneLoading) LoadTransitionAnimation();
	}

	private void ScaleAnimation()
    {
        // Worked example for 1920x1080: 1080/1920=0.5625, and 0.5625/0.7497219 is about 0.750, so
        // the container scales by about 1.333. A screen with exactly the reference ratio scales by
        // 1.
        float ratioCoef = (float)Screen.height / (float)Screen.width;
        float howMuchDoesNotFit = ratioCoef / _originalRatio;
		container.transform.localScale = Vector3.one * (1f / howMuchDoesNotFit);
    }

	private void LoadTransitionAnimation()
	{
		AnimationParam animParam = GetAnimationParam();
		_anim = Object.Instantiate(Resources.Load<GameObject>("GUI/Windows/LoadingScreen/" + animParam.name)) as GameObject;
		// Passing false keeps the prefab's local position, rotation and scale relative to the
		// container instead of its world placement.
		_anim.transform.SetParent(container, false);
		_loadingMovingElement = _anim.GetComponentInChildren<LoadingMovingElement>();
        // Kept inactive until Update's step 2, so it stays hidden until the fade-in completes.
        _anim.SetActive(false);
		_loadingAnimator = _anim.GetComponent<Animator>();

		SoundManager.instance.playEffect(animParam.soundId);
	}

	private AnimationParam GetAnimationParam()
    {
        string name = string.Empty;
        SoundID soundId = SoundID.none;
        
        // Pve picks by the first of Map1, Map2 or Map3 that the window manager has. If none is
        // found, the name stays empty and the sound stays SoundID.none.
        switch (windowLoadingName)
        {
            case "Pve":
                if (App.instance.windowManager.GetWindow("Map1") != null)
                {
                    name = AnimationName.map1;
                    soundId = AnimationSound.map1;
				}
                else if (App.instance.windowManager.GetWindow("Map2") != null)
                {
                    name = AnimationName.map2;
                    soundId = AnimationSound.map2;
				}
                else if (App.instance.windowManager.GetWindow("Map3")!= null)
                {
                    name = AnimationName.map3;
                    soundId = AnimationSound.map3;
				}
                break;
            case "Map1":
                name = AnimationName.map1;
                soundId = AnimationSound.map1;
                break;
            case "Map2":
                name = AnimationName.map2;
                soundId = AnimationSound.map2;
                break;
            case "Map3":
                name = AnimationName.map3;
                soundId = AnimationSound.map3;
                break;
            case "MapRaid":
                name = AnimationName.mapRaid;
                soundId = AnimationSound.mapRaid;
                break;
            case "Raid":
                name = AnimationName.raid;
                soundId = AnimationSound.raid;
                break;
            case "Game":
                name = AnimationName.game;
                soundId = AnimationSound.game;
                break;
            case "Ship":
                name = AnimationName.ship;
                soundId = AnimationSound.ship;
                break;
            case "Арена → Сражение (режим «hit»)":
                name = AnimationName.arena;
                soundId = AnimationSound.arena;
                break;
            case "Menu":
                // Menu uses the ship animation when the loaded level is Ship, and the second map
                // animation otherwise.
                name = Application.loadedLevelName == "Ship" ? AnimationName.ship : AnimationName.map2;
                soundId = Application.loadedLevelName == "Ship" ? AnimationSound.ship : AnimationSound.map2;
                break;
            default:
                // Unknown names only log an error; the returned parameters keep the empty name and
                // SoundID.none.
                Debug.LogError("Can't load screen animation, because unknown window " + windowLoadingName + " loading");
                break;
        }

        AnimationParam animParam = new AnimationParam();
        animParam.name = name;
        animParam.soundId = soundId;
        return animParam;
    }

	void Update()
	{
		switch(showingFrame) 
		{
		   case 0:
               // With no transition _anim stays null, so this step never advances and later steps
               // never run.
               if (_anim != null && IsFadeInComplete())
                   showingFrame++;
               break;
			case 1:
                // Placed at local z -100 and scaled 100 times in x and y while still inactive.
                _anim.transform.localPosition = new Vector3(0, 0, -100);
                _anim.transform.localScale = new Vector3(100, 100, 1); 
				// Passes whether this is window loading and whether the name is Pve. The element's
				// Start reads the backward flag after step 2 activates it.
				_loadingMovingElement.AdjustAnimationSpeed(_isWindowLoading, windowLoadingName == "Pve");
				showingFrame++;
				break;
			case 2:
				_anim.SetActive(true);
				showingFrame++;
				break;
		}

		// Runs every frame whatever the step, so the fade-out can begin as soon as its conditions
		// hold.
		CompleteFadeAnimation();
	}

	private void CompleteFadeAnimation()
    {
		// _isFadeOutStarted is set only in PlayFadeOut, so the fade-out starts at most once from
		// here.
		if(IsFadeInComplete() && !_isFadeOutStarted) 
		{
			if(!_isSceneLoading && !_isWindowLoading) PlayFadeOut();
			else CheckForEndTransitionAnimation();
		}
	}

	private void CheckForEndTransitionAnimation()
    {
		// Polled every frame until the moving element reports it has stopped. Scene loading only
		// sets _canLoadScene and keeps polling; the fade-out waits for a later CloseFadeAnimation
		// call. Window loading closes at once, which sets _isFadeOutStarted and ends the polling.
		if(_loadingMovingElement.isStopMoving) 
		{
			if(_isSceneLoading) _canLoadScene = true;
			else if(_isWindowLoading) CloseFadeAnimation();
		}
	}

	private IEnumerator HideLoadingScreen(float delay)
	{
		yield return new WaitForSeconds(delay);
		CloseFadeAnimation();
	}

	/// <summary>
	/// Destroys the transition prefab, then starts the fade-out through the same path as the
	/// no-transition case.
	/// </summary>
	public override void CloseFadeAnimation()
	{
		Object.Destroy(_anim);
		PlayFadeOut();
	}

	private void PlayFadeOut()
	{
        _isFadeOutStarted = true;
        // The fade-out start is announced right away. Its completion arrives later through
        // FadeAnimation's OnFadeOutComplete, which FadeOutComplete forwards.
        fadeAnimator.Play("birdEkranOn");
		FireOnFadeOutStart();
	}

	public override bool CanLoadScene()
	{
		return _canLoadScene;
	}

	public override bool IsFadeInComplete()
	{
		return _fadeAnimation.isFadeInComplete;
	}

	public override bool IsFadeOutComplete()
	{
		return _fadeAnimation.isFadeOutComplete;
	}

	private void FadeOutComplete()
	{
		FireOnFadeOutComplete();
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		// A loss of focus is remembered. The window is destroyed on the first focus callback where
		// canReleaseAnim is also true, which may be a later regain of focus.
		if(!focusStatus) _didEnterBackground = true;

		if(canReleaseAnim && _didEnterBackground) 
		{
			Destroy(gameObject);
		}
	}
}

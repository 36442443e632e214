/*
 * Sets up the world-map screen when it starts. It picks at most one newly reachable building whose
 * cloud has not yet been revealed, frames the camera by episode progress, and decides whether a
 * raid or zombie warning must come first. The two static flags are one-shot requests that each
 * Start reads and then clears. A pending warning holds back the cloud reveal until the warning
 * closes; otherwise the reveal is scheduled directly. Ambient loop sounds start after the loading
 * window begins fading and dip while scroll windows are open; on destroy they are stopped and the
 * pending timed calls cancelled.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map : BaseMap {
    /// <summary>
    /// One-shot request, read and cleared by the next Start; it only leads to a warning when some
    /// building's level is Captured.
    /// </summary>
    public static bool canShowZombieWarning;
    /// <summary>
    /// One-shot request, read and cleared by the next Start; it takes priority over the zombie
    /// warning.
    /// </summary>
    public static bool showRaidWarning = false;

    public int id;

    [HideInInspector]
    public float buildingsArrowPos;

    public CityBuilding Stronghold;

    public tuchiOnOff cloudsAnimation;
    public GameObject cloudsCharacter;
    public MapClouds[] topClouds;
    public Transform arenaButton;

    private Transform currentAnchor;
    /// <summary>
    /// Index into buildings of the one building whose cloud is revealed this visit, or -1 when
    /// there is none; index 0 is never chosen.
    /// </summary>
    private int cloudIndex = -1;
    /// <summary>
    /// Handles returned by SoundManager.playEffectLoop, used only for fading; filled only for map
    /// ids 1 and 3.
    /// </summary>
    private List<int> soundIndexes = new List<int>();

    public override void Start() {

        // Finds the first building after index 0 whose level is Unlocked or Captured and still has
        // cloudShown false; the clouds animation is aimed at it but stays disabled until the
        // warnings are settled.
        bool isCloudsVisible = false;
        for (int i = 0 ; i < buildings.Length ; i++) {
            bool isUnlockState = Profile.instance.GetLevel(buildings[i].id).state ==
                AdventureState.Unlocked;
            bool isCapturedState = Profile.instance.GetLevel(buildings[i].id).state ==
                AdventureState.Captured;
            bool isMapCloud = isUnlockState || isCapturedState;
            if (i != 0 && isMapCloud && Profile.instance.GetLevel(buildings[i].id).cloudShown == false) {
                isCloudsVisible = true;
                cloudIndex = i;
                if (cloudsAnimation != null) {
                    cloudsAnimation.cloud = cloudIndex;
                    cloudsAnimation.enabled = false;
                }

                break;
            }
        }

        // The cloud character is hidden when no building qualified.
        if (!isCloudsVisible && cloudsCharacter != null) {
            cloudsCharacter.SetActive(false);
        }

        base.Start();

        if (Stronghold != null) {
            Stronghold.OnSelect += OnBuildingSelect;
        }

        // Progress is the completed share of the current episode's levels; with no levels, 0f/0f
        // is NaN, the comparison is false and the else branch runs.
        LevelProfile[] levels = Profile.instance.GetLevelAttachedToCurrentEpisode();
        int totalLevels = levels.Length;
        int completedLevels = 0;
        for (int i = 0 ; i < levels.Length ; i++) {
            if (levels[i].state == AdventureState.Completed) completedLevels++;
        }
        float progress = (float)completedLevels / (float)totalLevels;
        // Zoom scales a 2048-wide layout to the screen width, and offset is half of the 1536
        // height left outside the view. At 1920x1080, zoom is 0.9375, visible height 1152 and
        // offset 192; below half progress the buildings sit at +192 and the camera at -192,
        // otherwise the signs flip.
        if (progress < 0.5f) {
            float zoom = Screen.width/2048f;
            float visibleHeight = Screen.height/zoom;
            float offset = (1536-visibleHeight)/2;
            
            destPos = new Vector3(0, offset, 0);
            buildingsTransform.localPosition = destPos;
            // The camera moves opposite to the buildings, and Update is called once directly so
            // BaseMap.Update sees the new position before the first frame.
            mapCamera.transform.localPosition = new Vector3(-destPos.x, -destPos.y, mapCamera.transform.localPosition.z);
            Update();
        } else {
            float zoom = Screen.width / 2048f;
            float visibleHeight = Screen.height / zoom;
            float offset = -(1536 - visibleHeight) / 2;

            destPos = new Vector3(0, offset, 0);
            buildingsTransform.localPosition = destPos;
            mapCamera.transform.localPosition = new Vector3(-destPos.x, -destPos.y, mapCamera.transform.localPosition.z);
            Update();
        }

        // The raid warning delay is 4 seconds while a LoadingWindow is open, otherwise 0.1
        // seconds.
        float waitTime = 0.1f;
        if (App.instance.windowManager.GetWindow("LoadingWindow") != null) {
            waitTime = 4f;
        }

        // Any pending warning suppresses the direct cloud reveal below; OnWarningWindowClose
        // schedules the reveal instead.
        bool isAnyWarningToShow = false;
        if (showRaidWarning) {
            Invoke("ShowRaidWarning", waitTime);
            isAnyWarningToShow = true;
        } else if (canShowZombieWarning) {
            bool isAnySouthTownsCaptured = false;
            for (int i = 0 ; i < buildings.Length ; i++) {
                if (Profile.instance.GetLevel(buildings[i].id).state == AdventureState.Captured) {
                    isAnySouthTownsCaptured = true;
                    break;
                }
            }

            if (isAnySouthTownsCaptured) {
                // The zombie warning waits until the loading window finishes fading out; the
                // handler then unsubscribes itself.
                BaseLoadingWindow loadingWindow = FindObjectOfType<BaseLoadingWindow>();
                if (loadingWindow != null) {
                    loadingWindow.OnFadeOutComplete += LoadingWindowFadeOutComplete;
                }
                isAnyWarningToShow = true;
            }
        }

        // Both requests are cleared whether or not they led to a warning, so each one serves only
        // this Start.
        showRaidWarning = false;
        canShowZombieWarning = false;

        // With no warning pending, the clouds animation is re-enabled and the reveal runs 1.5
        // seconds from now.
        if (!isAnyWarningToShow && cloudIndex >= 0) {
            if (cloudsAnimation != null) {
                cloudsAnimation.enabled = true;
            }
            Invoke("ShowCloudAnimation", 1.5f);
        }

        // Locked buildings and the cloud building get hidden roads; ShowCloudAnimation later
        // reveals the cloud building's road and labels. ShowLabels(false) means not animated, so
        // labels appear at once; index 0 always shows its labels, even when locked.
        for (int i = 0; i < buildings.Length; i++) {
            if (i == 0) {
                ((MapBuilding)buildings[i]).ShowLabels(false);
            }

            if (Profile.instance.GetLevel(buildings[i].id).state == AdventureState.Locked) {
                ((MapBuilding)buildings[i]).SetRoadVisible(false);
            } else if (cloudIndex == i) {
                ((MapBuilding)buildings[i]).SetRoadVisible(false);
            } else {
                ((MapBuilding)buildings[i]).SetRoadVisible(true);
                ((MapBuilding)buildings[i]).ShowLabels(false);
            }
        }
            
        // These subscriptions are removed in OnDestroy.
        App.instance.windowManager.OnScrollWindowOpen += ScrollWindowOpen;
        App.instance.windowManager.OnWindowClose += WindowClose;

        // Sound starts one second after the loading window begins fading out, or one second after
        // Start when there is no loading window.
        BaseLoadingWindow baseLoadingWindow = FindObjectOfType<BaseLoadingWindow>();
        if (baseLoadingWindow != null) {
            baseLoadingWindow.OnFadeOutStart += LoadingWindowFadeOutStart;
        } else {
            Invoke("StartSound", 1f);
        }

        SoundManager.instance.setLocation(Locations.getLocationForMap(id));

        // In raids, the top clouds take a color from currentRaidDificult minus 4800: 4800 gives
        // Grey and 4803 gives Red, out of five entries.
        if (Profile.instance.GameType == BattlefieldType.Raid) {
            MapCloudColor[] color = new MapCloudColor[] { MapCloudColor.Grey, MapCloudColor.Green, MapCloudColor.Blue, MapCloudColor.Red, MapCloudColor.Purple };

            for (int i = 0; i < topClouds.Length; i++) {
                topClouds[i].SetColor(color[Profile.instance.currentRaidDificult - 4800]);
            }
        }
    }

    /// <summary>
    /// Cancels the pending timed calls so none run on a destroyed map, unhooks window events only
    /// while App still exists, and stops both ambient loops.
    /// </summary>
    void OnDestroy() {
        CancelInvoke("ShowRaidWarning");
        CancelInvoke("ShowZombieWarning");
        CancelInvoke("ShowCloudAnimation");
        if (App.instance != null) {
            App.instance.windowManager.OnScrollWindowOpen -= ScrollWindowOpen;
            App.instance.windowManager.OnWindowClose -= WindowClose;
        }
        StopSound();
    }

    /// <summary>
    /// Unsubscribes itself so it runs once per loading window, then schedules the ambient sound.
    /// </summary>
    public void LoadingWindowFadeOutStart(BaseLoadingWindow loadingWindow) {
        loadingWindow.OnFadeOutStart -= LoadingWindowFadeOutStart;
        Invoke("StartSound", 1f);
    }
  
    void LoadingWindowFadeOutComplete(BaseLoadingWindow loadingWindow) {
        loadingWindow.OnFadeOutComplete -= LoadingWindowFadeOutComplete;
        ShowZombieWarning();
    }

    /// <summary>
    /// Only map ids 1 and 3 have an ambient loop; other ids leave soundIndexes empty, which makes
    /// the fade methods no-ops.
    /// </summary>
    void StartSound() {
        switch (id) {
            case 1: soundIndexes.Add(SoundManager.instance.playEffectLoop(SoundID.mapWaterfall)); break;
            case 3: soundIndexes.Add(SoundManager.instance.playEffectLoop(SoundID.mapWind)); break;
        }
    }

    /// <summary>
    /// Stops both loop types by sound id, whichever one this map started.
    /// </summary>
    void StopSound() {
        if (SoundManager.instance != null) {
            SoundManager.instance.stopEffectLoop(SoundID.mapWaterfall);
            SoundManager.instance.stopEffectLoop(SoundID.mapWind);
        }
    }

    /// <summary>
    /// A scroll window opening and any window closing call FadeEffect with the same two levels in
    /// swapped order.
    /// </summary>
    void ScrollWindowOpen(ScrollWindow window) {
        SoundFadeOut();
    }

    void WindowClose(Window window) {
        SoundFadeIn();
    }
   
    public void SoundFadeOut() {
        foreach (int index in soundIndexes) {
            SoundManager.instance.FadeEffect(index, 1f, 0.3f);
        }
    }

    public void SoundFadeIn() {
        foreach (int index in soundIndexes) {
            SoundManager.instance.FadeEffect(index, 0.3f, 1f);
        }
    }

    /// <summary>
    /// Pushes the raid warning on the top layer with its level label set to 150; closing it
    /// triggers the cloud reveal.
    /// </summary>
    void ShowRaidWarning() {
        Window window = App.instance.windowManager.PushWindow("WarningRaidWindow", WindowLayer.Top);
        WarningWindow warningWindow = window.Object.GetComponent<WarningWindow>();
        warningWindow.level.text = "" + 150;

        // Второй закрывается после первого и показывается облако
        warningWindow.OnClose += OnWarningWindowClose;
    }

    /// <summary>
    /// Runs only after the loading window's fade-out completes; closing it triggers the cloud
    /// reveal, as the raid warning does.
    /// </summary>
    void ShowZombieWarning() {
        Window window = App.instance.windowManager.PushWindow("WarningZombieWindow", WindowLayer.Top);
        WarningWindow warningWindow = window.Object.GetComponent<WarningWindow>();
        warningWindow.OnClose += OnWarningWindowClose;
    }
    
    /// <summary>
    /// Reveals the pending cloud 1.5 seconds after a warning closes; does nothing when no building
    /// was chosen.
    /// </summary>
    void OnWarningWindowClose() {
        if (cloudIndex >= 0) {
            if (cloudsAnimation != null) {
                cloudsAnimation.enabled = true;
            }
            Invoke("ShowCloudAnimation", 1.5f);
        }
    }

    /// <summary>
    /// Marks the cloud as shown so later Starts skip this building. Without a clouds animation,
    /// updateCloudState turns the building's clouds off because cloudShown is now true; then the
    /// road is shown and the labels appear animated after 5 and 5.5 seconds.
    /// </summary>
    void ShowCloudAnimation() {
        if (cloudIndex >= 0) {
            Profile.instance.GetLevel(buildings[cloudIndex].id).cloudShown = true;
            if (cloudsAnimation != null) {
                cloudsAnimation.StartAnim();
            } else {
                ((MapBuilding)buildings[cloudIndex]).updateCloudState();
            }
            ((MapBuilding)buildings[cloudIndex]).ShowRoad();
            ((MapBuilding)buildings[cloudIndex]).ShowLabels(true);
        }
    }

    public override void Update() {
        base.Update();
    }

    /// <summary>
    /// Only completed levels, or buildings with no level profile, get BaseMap's select handling;
    /// any other state goes to StrikeBuilding. The Stronghold is routed here as well.
    /// </summary>
    protected override void OnBuildingSelect(BaseBuilding building) {
        LevelProfile levelProfile = Profile.instance.GetLevelById(building.concreteBuilding.id);
        if (levelProfile == null || levelProfile.state == AdventureState.Completed) {
            base.OnBuildingSelect(building);
        } else {
            building.concreteBuilding.StrikeBuilding(levelProfile.state);
        }
    }

    public void OnBackClick() {
        Exit();
    }

    /// <summary>
    /// Closes any open warning windows first. The next screen's name is read from GameType before
    /// GameType is reset to Pve and Episode to 6, and arenaButton is then reparented into the arena
    /// loading window's container while keeping its world position.
    /// </summary>
    public void Exit() {
        Window warningRaidWindow = App.instance.windowManager.GetWindow("WarningRaidWindow");
        if (warningRaidWindow != null) {
            warningRaidWindow.Object.GetComponent<WarningWindow>().CloseWindow();
        }
        Window warningZombieWindow = App.instance.windowManager.GetWindow("WarningZombieWindow");
        if (warningZombieWindow != null) {
            warningZombieWindow.Object.GetComponent<WarningWindow>().CloseWindow();
        }

        App.instance.windowManager.ShowFadePopAndPushWindow(Profile.instance.GameType.ToString(), gameObject, "ArenaScreen", "ArenaLoadingWindow_MoveDown");

        Profile.instance.GameType = BattlefieldType.Pve;
        Profile.instance.Episode = 6;
        // The ArenaLoadingWindow is looked up after the push call; arena.button is assigned even
        // when arenaButton is null.
        ArenaLoadingWindow arena = FindObjectOfType<ArenaLoadingWindow>();
        if (arenaButton != null) {
            arenaButton.SetParent(arena.buttonContainer, true);
        }

        arena.button = arenaButton;

		ScreenNavigation.Hide();
    }

	public void OnAchieveButtonClick()
	{
        // Ignored while an info panel is open; the assault and chests buttons use the same guard.
        if (InfoPanelsManager.instance.IsInfoPanel) return;
        App.instance.windowManager.PushScrollWindow("AchieveWindowContent", StoreType.city);
	}
    public void OnArenaButtonClick()
    {
        Exit();
    }

    public void OnAssaultButtonClick()
    {
        if (InfoPanelsManager.instance.IsInfoPanel) return;
        // The assault window takes its navigation from its AssaultWindowContent, and its
        // contentParent points at itself and its contentMainRoot at this map.
        ScrollWindow assaultWindow = App.instance.windowManager.PushScrollWindow("AssaultWindowContent", null);
        assaultWindow.SetNavigation(assaultWindow.content.GetComponent<AssaultWindowContent>().navigation);
        assaultWindow.contentParent = assaultWindow;
        assaultWindow.contentMainRoot = this;
    }

    public void OnChestsButtonClick() {
        if (InfoPanelsManager.instance.IsInfoPanel) return;
        App.instance.windowManager.PushScrollWindow("ChestsWindowContent", null);
    }
}

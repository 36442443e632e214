/*
 * Shows one map building according to its level's state and the game type: normal or ruined art,
 * clouds and their color, the click button, the road and the labels. It caches its LevelProfile in
 * Start and redraws on every state change, then unsubscribes on destroy. Map drives the road,
 * labels and cloud reveal through the public methods.
 */
using UnityEngine;

public class MapBuilding : BaseBuilding {

    public Transform Parking;
    public GameObject clouds;
    public GameObject button;

    public MapRoad road;

    public MapBuildingLabel levelNumLabel;
    public MapBuildingLabel buildingKindLabel;

    /// <summary>
    /// Set in Start and dereferenced elsewhere without checks, so the other methods need Start to
    /// have run.
    /// </summary>
    private LevelProfile level;

	public override void Start () {
		base.Start ();

        level = Profile.instance.GetLevel(id);
        level.OnStateChange += OnLevelStateChange;

        UpdateView();
		UpdateSelection();
	}

    void OnDestroy() {
        level.OnStateChange -= OnLevelStateChange;
    }

    /// <summary>
    /// false shows both labels at once; true schedules them 5 and 5.5 seconds later with their
    /// animators on. Each label shows only once.
    /// </summary>
    public void ShowLabels(bool animated = false) {
        if (animated == false) {
            if (levelNumLabel != null) {
                levelNumLabel.Show();
            }
            if (buildingKindLabel != null) {
                buildingKindLabel.Show();
            }
        } else {
            Invoke("ShowLevelNumLabel", 5f);
            Invoke("ShowBuildingKindLabel", 5.5f);
        }
    }

    void ShowLevelNumLabel() {
        if (levelNumLabel != null) {
            levelNumLabel.Show(true);
        }
    }

    void ShowBuildingKindLabel() {
        if (buildingKindLabel != null) {
            buildingKindLabel.Show(true);
        }
    }

    /// <summary>
    /// Sets the road to 1 or 0 directly; ShowRoad is Map's separate reveal call.
    /// </summary>
    public void SetRoadVisible(bool visible) {
        if (road != null) {
            road.UpdateRoad(visible ? 1f : 0f);
        }
    }

    public void ShowRoad() {
        if (road != null) {
            road.Show();
        }
    }

    /// <summary>
    /// Clouds cover locked levels and unlocked levels whose reveal has not played; for any other
    /// state this turns them off.
    /// </summary>
    public void updateCloudState() {
        if (clouds != null) {
            clouds.SetActive(level.state == AdventureState.Locked || (level.state == AdventureState.Unlocked && level.cloudShown == false));
        }
    }

    private void OnLevelStateChange(LevelProfile level) {
        UpdateView();
    }

    protected override void OnHandleClick() {
        OnBuildingsSelected();
    }

	/// <summary>
	/// isNormal is false only for Captured levels outside raids. The rotating star animator stops
	/// while the building is pressed, and the glow matching the current art shows only while
	/// pressed.
	/// </summary>
	protected override void UpdateSelection() {
        isNormal = level.state != AdventureState.Captured || Profile.instance.GameType == BattlefieldType.Raid;

        Animator rotatingStar = normal.GetComponent<Animator>();
        if (rotatingStar != null) {
            rotatingStar.enabled = !pressed;
        }

		normalGlow.SetActive(isNormal && pressed);
		if(ruinedGlow!= null)
		ruinedGlow.SetActive(!isNormal && pressed);
	}

    private void UpdateView() {
        isNormal = level.state != AdventureState.Captured || Profile.instance.GameType == BattlefieldType.Raid;

        normal.SetActive(isNormal);
        if (ruined != null) {
            ruined.SetActive(!isNormal);
        }

        updateCloudState();

        button.SetActive(level.state != AdventureState.Locked);

        // A captured building gets black clouds only if some building before it in
        // MapParent.buildings is also captured, since the loop stops at this one. With buildings 0
        // and 2 captured, building 2 gets black clouds and building 0 does not; this overrides
        // updateCloudState above.
        if (level.state == AdventureState.Captured) {
            bool isAnySouthTownsCaptured = false;
            for (int i = 0; i < MapParent.buildings.Length; i++) {
                if (MapParent.buildings[i] == this) {
                    break;
                }
                if (Profile.instance.GetLevel(((MapBuilding)MapParent.buildings[i]).id).state == AdventureState.Captured) {
                    isAnySouthTownsCaptured = true;
                }
            }
            if (clouds != null && isAnySouthTownsCaptured) {
                clouds.SetActive(true);
                SetCloudColor(MapCloudColor.Black);
            }
        } else if (Profile.instance.GameType == BattlefieldType.Raid) {
            MapCloudColor[] color = new MapCloudColor[] { MapCloudColor.Grey, MapCloudColor.Green, MapCloudColor.Blue, MapCloudColor.Red, MapCloudColor.Purple };
            SetCloudColor(
                color[Profile.instance.currentRaidDificult - 4800]
                );
        }
    }

    private void SetCloudColor(MapCloudColor color) {
        if (clouds == null) {
            return;
        }

        MapClouds mapClouds = clouds.GetComponent<MapClouds>();
        mapClouds.SetColor(color);
    }
}

/*
 * Runs the hero half of the assault screen. It shows a scrolling grid of unselected heroes, a slot
 * for the chosen hero, and navigation buttons that either open other windows or start the map. The
 * chosen hero is held both in mSelectedHero and in each HeroProfile.selected flag, and the
 * selectedHero setter keeps the two in step before rebuilding the grid and the slot. Unit picking
 * lives in an AssaultWindowUnitsContent on the same GameObject. It is fetched in Awake and
 * initialised from Start, and its selectedUnits list gates starting the map. Once a map start has
 * been accepted, OnDestroy shows the loading screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AssaultWindowContent : ScrollWindowContentWithArrows
{
	public Text title;

	public ScrollWindowNavigation parentScrollNavigation;

	/// <summary>
	/// One object per button state: index 0 is shown when at least one unit is chosen and index 1
	/// when none is (see UpdateGotoMapButtonSprite).
	/// </summary>
	public GameObject[] GotoMapButtonSpriteStates;

	/// <summary>
	/// Template cell: it stays at heroItems[0] and is reused as the first grid cell, while the
	/// other cells are clones of it.
	/// </summary>
	public GameObject heroItemObject;

	public HeroesHeroItem selectedHeroItem;

	/// <summary>
	/// Element 0 is always the template; every later element is a clone that UpdateHeroesList
	/// destroys and rebuilds.
	/// </summary>
	public List<GameObject> heroItems = new List<GameObject>();

	public List<GameObject> unitItems = new List<GameObject>();

	private HeroProfile mSelectedHero;

	/// <summary>
	/// Set only when the start-map path passes every check; OnDestroy reads it to decide whether to
	/// load the map.
	/// </summary>
	private bool _isNavigationBtnPressed;

	/// <summary>
	/// The grid cell marked as the fortress; ShowTowerWindow anchors its panel here while a hero is
	/// selected.
	/// </summary>
	private HeroesHeroItem towerItem;

	/// <summary>
	/// Makes repeated presses of the start button close the window only once.
	/// </summary>
	private bool closed;

	private AssaultWindowUnitsContent unitsContent;

	private BattlefieldType GameType
	{
		get
		{
			return Profile.instance.GameType;
		}
	}

	public HeroProfile selectedHero
	{
		get
		{
			return mSelectedHero;
		}
		// The old hero's flag is cleared before the new one is set, so this path leaves at most
		// one hero flagged; assigning null leaves none.
		set
		{
			if (mSelectedHero != null)
			{
				mSelectedHero.selected = false;
			}
			mSelectedHero = value;
			if (mSelectedHero != null)
			{
				mSelectedHero.selected = true;
			}
			UpdateHeroesList();
			UpdateSelectedHero();
		}
	}

	private void Awake()
	{
		unitsContent = GetComponent<AssaultWindowUnitsContent>();
	}

	private void Start()
	{
		base.Start();
		parentScrollNavigation.OnButtonPress += OnNavigationButtonPress;
		heroItems.Add(heroItemObject);
		SetupHeroActions(heroItemObject.GetComponent<HeroesHeroItem>());
		selectedHeroItem.OnClick += OnSelectedHeroItemSelect;
		selectedHeroItem.OnClickTimeOut += OnHeroItemHold;
		// Takes the first hero already flagged as selected, writing the field directly so the
		// setter's rebuild is skipped and the two update calls below each run once.
		foreach (HeroProfile hero in Profile.instance.heroes)
		{
			if (hero.selected)
			{
				mSelectedHero = hero;
				break;
			}
		}
		UpdateHeroesList();
		UpdateSelectedHero();
		StartCoroutine(TestWait());
		unitsContent.Init();
		UpdateGotoMapButtonSprite();
		ShowTab(0);
		// The button index list passed to DisableButtons depends on whether the map object is
		// named "City".
		int[] buttons;
		if (map != null && map.gameObject.name == "City")
		{
			buttons = new int[3] { 2, 3, 4 };
		}
		else
		{
			buttons = new int[2] { 0, 4 };
		}
		parentScrollNavigation.DisableButtons(buttons);
		// Navigation is switched off while the tutorial is in progress.
		SetActiveNavigation(!Tutorial.inProgress);
	}

	public void OnScrollValueChange()
	{
		// Pages hold 6 cells. For example, 13 cells give 12/6+1 = 3 pages; a normalized position
		// of 1 (top) maps to page 1, 0.5 to round(2) = 2, and 0 to page 3.
		int pageCount = (heroItems.Count - 1) / 6 + 1;
		int page = (int)Mathf.Round((1f - scroll.verticalNormalizedPosition) * (float)(pageCount - 1) + 1f);
		ChangeArrowsStatus(page, pageCount);
		HideArrowsIfScrollStops();
	}

	private void OnDestroy()
	{
		mSelectedHero = null;
		if (_isNavigationBtnPressed)
		{
			ShowLoadingScreen();
		}
	}

	/// <summary>
	/// Index 1 opens the tower panel, 2 the forge, 3 the heroes window, and 4 closes the window and
	/// exits the map once the roll finishes. Indexes 2 to 4 then return at the index != 0 check, so
	/// only 0 goes on to start the map.
	/// </summary>
	private void OnNavigationButtonPress(NavigationButton button)
	{
		if (button.index == 1)
		{
			ShowTowerWindow();
			return;
		}
		if (button.index == 2)
		{
			ChangeWindow("ForgeWindowContent");
		}
		if (button.index == 3)
		{
			ChangeWindow("HeroesWindowContent");
		}
		if (button.index == 4)
		{
			scrollWindow.Close(false);
			scrollWindow.rightRoll.OnCloseComplete += delegate
			{
				(map as Map).Exit();
			};
		}
		if (button.index != 0)
		{
			return;
		}
		// A map start needs at least one chosen unit; otherwise a hint is shown and the window
		// stays open.
		if (unitsContent.selectedUnits.Count == 0)
		{
			Hint.instance.Show("MapWithoutUnitsHint");
			return;
		}
		if (closed)
		{
			return;
		}
		closed = true;
		scrollWindow.Close(false);
		// If neither a "City" nor an "ArenaScreen" window exists, the window still closes, but the
		// flag stays false, so OnDestroy loads nothing.
		if (App.instance.windowManager.GetWindow("City") == null && App.instance.windowManager.GetWindow("ArenaScreen") == null)
		{
			return;
		}
		// A raid forces Episode to 11. Any other game type replaces an Episode outside 1..5 with
		// LastVisitedEpisode.
		if (GameType == BattlefieldType.Raid)
		{
			Map.showRaidWarning = true;
			Profile.instance.Episode = 11;
		}
		else
		{
			Map.canShowZombieWarning = true;
			if (Profile.instance.Episode < 1 || Profile.instance.Episode > 5)
			{
				Profile.instance.Episode = Profile.instance.LastVisitedEpisode;
			}
		}
		_isNavigationBtnPressed = true;
	}

	/// <summary>
	/// The store is pushed only after the right roll reports that its close animation is complete.
	/// </summary>
	public void OpenStoreWindow()
	{
		scrollWindow.Close(false);
		scrollWindow.rightRoll.OnCloseComplete += delegate
		{
			App.instance.windowManager.PushScrollWindow("StoreWindowContentWithPages", StoreType.city);
		};
	}

	/// <summary>
	/// With a hero selected, the grid is scrolled to normalized position 0 and the panel is
	/// anchored on the grid's fortress cell. With no hero, the selected slot itself shows the
	/// fortress (UpdateSelectedHero), so the panel anchors there instead.
	/// </summary>
	private void ShowTowerWindow()
	{
		if (mSelectedHero != null && scroll.enabled)
		{
			scroll.verticalNormalizedPosition = 0f;
		}
		Transform transform = null;
		transform = ((mSelectedHero != null) ? towerItem.icon.transform : selectedHeroItem.icon.transform);
		InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("TowerUpgradePanel", transform, false, false);
	}

	/// <summary>
	/// Usual battles restore Episode from actualEpisode and raids start their timer. The window
	/// name is "Map" plus the episode, e.g. "Map3", or "MapRaid" for a raid because the enum value
	/// is concatenated as its name.
	/// </summary>
	private void ShowLoadingScreen()
	{
		if (GameType == BattlefieldType.Usual)
		{
			Profile.instance.Episode = Profile.instance.actualEpisode;
		}
		else if (GameType == BattlefieldType.Raid)
		{
			Profile.instance.StartRaidTimer();
		}
		string text = ((GameType != BattlefieldType.Raid) ? ("Map" + Profile.instance.Episode) : ("Map" + GameType));
		string windowMapName = text;
		App.instance.windowManager.ShowFadePopAndPushWindow(windowMapName, map.gameObject, text, string.Empty);
	}

	/// <summary>
	/// Rebuilds the grid from the heroes that are not flagged as selected. The cell count is
	/// max(count, 6) rounded up to even, plus one: 7 heroes give 8 + 1 = 9 cells, and 3 heroes give
	/// 6 + 1 = 7. While a hero is selected, the first empty cell becomes the fortress.
	/// </summary>
	private void UpdateHeroesList()
	{
		// Clones are unsubscribed before being destroyed; index 0 is the template and is kept.
		while (heroItems.Count > 1)
		{
			HeroesHeroItem component = heroItems[1].GetComponent<HeroesHeroItem>();
			component.OnClick -= OnHeroItemSelect;
			component.OnClickTimeOut -= OnHeroItemHold;
			component.PointerDown -= scroll.OnPointerDown;
			component.PointerUp -= scroll.OnPointerUp;
			Object.Destroy(heroItems[1]);
			heroItems.RemoveAt(1);
		}
		bool fortressAssigned = false;
		heroItemObject.SetActive(false);
		List<HeroProfile> list = new List<HeroProfile>();
		foreach (HeroProfile hero in Profile.instance.heroes)
		{
			if (!hero.selected)
			{
				list.Add(hero);
			}
		}
		int val = Mathf.Max(list.Count, 6);
		val = (int)Mathf.Ceil((float)val / 2f) * 2;
		int extraSlots = 1;
		for (int i = 0; i < val + extraSlots; i++)
		{
			if (i == 0)
			{
				heroItemObject.SetActive(true);
				HeroesHeroItem component = heroItemObject.GetComponent<HeroesHeroItem>();
				if (i < list.Count)
				{
					component.hero = list[i];
					component.selected = component.hero == mSelectedHero;
				}
				else if (mSelectedHero != null)
				{
					component.hero = null;
					component.selected = false;
					component.isFortress = true;
					towerItem = component;
					fortressAssigned = true;
				}
				// The template is already in heroItems and was subscribed in Start, so it is
				// neither cloned nor re-added.
				continue;
			}
			GameObject gameObject = Object.Instantiate(heroItemObject);
			gameObject.name = "Item" + i;
			gameObject.transform.SetParent(heroItemObject.transform.parent, false);
			HeroesHeroItem heroesHeroItem = gameObject.GetComponent<HeroesHeroItem>();
			SetupHeroActions(heroesHeroItem);
			if (i < list.Count)
			{
				heroesHeroItem.hero = list[i];
				heroesHeroItem.selected = heroesHeroItem.hero == mSelectedHero;
			}
			else
			{
				heroesHeroItem.hero = null;
				heroesHeroItem.selected = false;
				if (!fortressAssigned && mSelectedHero != null)
				{
					heroesHeroItem.isFortress = true;
					towerItem = heroesHeroItem;
					fortressAssigned = true;
				}
			}
			heroItems.Add(gameObject);
		}
		CheckScrollState(list.Count, 6);
	}

	/// <summary>
	/// After 0.01 seconds this rebuilds the grid again and moves the grid's parent by 1e-6 on each
	/// axis.
	/// </summary>
	private IEnumerator TestWait()
	{
		yield return new WaitForSeconds(0.01f);
		UpdateHeroesList();
		heroItemObject.transform.parent.position += Vector3.one * 1E-06f;
	}

	/// <summary>
	/// Tapping the selected hero clears the selection. A hero with a cooldown slot opens the
	/// cooldown panel instead of being selected. The fortress branch runs only while a hero is
	/// selected, because with none an empty cell (hero null) matches the first branch.
	/// </summary>
	private void OnHeroItemSelect(BaseActionButton item)
	{
		HeroesHeroItem heroesHeroItem = item as HeroesHeroItem;
		if (mSelectedHero == heroesHeroItem.hero)
		{
			selectedHero = null;
		}
		else if (heroesHeroItem.hero != null)
		{
			if (heroesHeroItem.hero.cooldownTimeSlot == null)
			{
				selectedHero = heroesHeroItem.hero;
				return;
			}
			InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("HeroCooldownPanel", heroesHeroItem.transform, false, false);
			infoPanel.GetComponent<HeroCooldownPanel>().hero = heroesHeroItem.hero;
		}
		else if (((HeroesHeroItem)item).isFortress)
		{
			mSelectedHero.selected = false;
			mSelectedHero = null;
			UpdateSelectedHero();
			UpdateHeroesList();
		}
	}

	/// <summary>
	/// Opens the hero info panel only when no info panel is already open.
	/// </summary>
	private void OnHeroItemHold(BaseActionButton item)
	{
		if (!InfoPanelsManager.instance.IsInfoPanel)
		{
			HeroesHeroItem heroesHeroItem = item as HeroesHeroItem;
			InfoPanel infoPanel = InfoPanelsManager.instance.ShowInfoPanel("HeroInfoPanel", heroesHeroItem.container.transform, false, true);
			infoPanel.GetComponent<HeroInfoPanel>().hero = heroesHeroItem.hero;
		}
	}

	private void OnSelectedHeroItemSelect(BaseActionButton item)
	{
		HeroesHeroItem heroesHeroItem = item as HeroesHeroItem;
		if (heroesHeroItem.hero != null)
		{
			selectedHero = null;
		}
	}

	/// <summary>
	/// Grid cells are marked when their hero matches. The selected slot shows the hero, or the
	/// fortress when none is chosen.
	/// </summary>
	private void UpdateSelectedHero()
	{
		foreach (GameObject heroItem in heroItems)
		{
			if (mSelectedHero != null)
			{
				heroItem.GetComponent<HeroesHeroItem>().selected = heroItem.GetComponent<HeroesHeroItem>().hero == mSelectedHero;
			}
			else
			{
				heroItem.GetComponent<HeroesHeroItem>().selected = false;
			}
		}
		if (mSelectedHero != null)
		{
			selectedHeroItem.isFortress = false;
			selectedHeroItem.hero = mSelectedHero;
			return;
		}
		selectedHeroItem.hero = null;
		selectedHeroItem.isFortress = true;
	}

	/// <summary>
	/// Picks the first hero, in profile order, with no cooldown slot; if every hero is cooling
	/// down, the current choice stays. Units are auto-filled either way.
	/// </summary>
	public void OnAutoButtonClick()
	{
		HeroProfile[] readyHeroes = System.Array.FindAll(Profile.instance.heroes.ToArray(), (HeroProfile n) => n.cooldownTimeSlot == null);
		if (readyHeroes.Length > 0)
		{
			selectedHero = readyHeroes[0];
		}
		unitsContent.AutoFill();
	}

	public void UpdateGotoMapButtonSprite()
	{
		int spriteIndex = ((unitsContent.selectedUnits.Count > 0) ? 0 : 1);
		for (int i = 0; i < GotoMapButtonSpriteStates.Length; i++)
		{
			GotoMapButtonSpriteStates[i].SetActive(spriteIndex == i);
		}
	}

	/// <summary>
	/// Pointer down and up are also forwarded to the scroll view's handlers, so a press on a cell
	/// reaches the scroll view too.
	/// </summary>
	private void SetupHeroActions(HeroesHeroItem heroesItem)
	{
		heroesItem.OnClick += OnHeroItemSelect;
		heroesItem.OnClickTimeOut += OnHeroItemHold;
		heroesItem.PointerDown += scroll.OnPointerDown;
		heroesItem.PointerUp += scroll.OnPointerUp;
	}
}

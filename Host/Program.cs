// The start: does Unity's part and no more. It sets the stand-in's data folder and resources root, gives the asset
// table (what the scenes' roots and the prefabs carry beyond the class named like them, the animation events their
// clips fire, the scene's Inspector wiring), loads the first scene and runs frames in real time until Application.Quit
// or the end of its input. Each input line is a UI event: `<object path or name> <method> [argument]`.
//   dotnet run --project Host [data folder]
using System;
using System.Collections.Concurrent;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Start(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "taltalia-host"));
            var lines = new BlockingCollection<string>();
            new Thread(() => { string l; while ((l = Console.In.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
            Stopwatch clock = Stopwatch.StartNew();
            // a line is delivered once the screen has stayed settled for a second (as a player would see it);
            // the end of the input ends the run when the screen has stayed settled for two
            for (int frame = 0, settled = 0; !Engine.QuitRequested; frame++)
            {
                settled = Settled ? settled + 1 : 0;
                if (settled * Engine.FrameStep >= 1f && lines.TryTake(out string line)) { Send(line); settled = 0; }
                else if (settled * Engine.FrameStep >= 2f && lines.IsCompleted) break;
                RunFrames(1);
                int wait = (int)(frame * Engine.FrameStep * 1000 - clock.ElapsedMilliseconds);
                if (wait > 0) Thread.Sleep(wait);
            }
            Debug.Log("Windows: " + string.Join(", ", Windows()));
            Application.Quit(); // the end of the input quits the app (once: the game may have quit it already)
            return 0;
        }

        // The windows on the UI root's layers, as "Layer/Window" ("Layer/ScrollWindow/Content" for a scroll window).
        public static string[] Windows()
        {
            var found = new System.Collections.Generic.List<string>();
            if (App.instance == null) return found.ToArray();
            foreach (Transform layer in App.instance.uiRoot.transform)
                foreach (Transform window in layer)
                    found.Add(layer.name + "/" + window.name + (window.GetComponent<ScrollWindow>()?.content is GameObject content ? "/" + content.name.Replace("(Clone)", "") : ""));
            return found.ToArray();
        }

        // The asset table, the folders, and the first scene; frames are run by the caller.
        public static void Start(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Engine.DataFolder = dataFolder;
            Engine.QuitRequested = false; // started again in one process (the tests): the last run's quit is over
            Engine.AddResourcesRoot(Path.Combine(ProjectFolder(), "001_Assets"));

            if (!tableGiven) { tableGiven = true; AssetTable(); } // once a process: each entry adds to the stand-in's table
            if (App.instance != null) UnityEngine.Object.DestroyImmediate(App.instance.gameObject); // started again in one process (the tests): the last run's app goes
            SceneManager.LoadScene("PreloadCms");
        }

        static bool tableGiven;

        // What the scenes' roots and the prefabs carry beyond the class named like them, and the events their clips fire.
        static void AssetTable()
        {
            Engine.AddComponents("App", typeof(SessionManager), typeof(NetProtocol), typeof(SoundManager), typeof(ixdatra.serverModelFakes.FiberScheduller),
                typeof(Hint), typeof(InfoPanelsManager), typeof(SocialManager), typeof(RateUsController), typeof(AppConfigLoader));
            Engine.AddComponents("PreloadCms", typeof(GameDataFilesUpdater));
            Engine.AddBuilder("PreloadCms", root => root.GetComponent<GameDataFilesUpdater>().OnFinished.AddListener(root.GetComponent<PreloadCms>().updateFinished));

            // the arena carousel on the main screen: one item for each arena rating (named Arena<id>), the circles and lines
            // at its ends, and three places for the items in view
            Engine.AddBuilder("ArenaScreen", root => Part("GUI/Windows/Arena/Karusel", root.transform));
            Engine.AddBuilder("GUI/Windows/Arena/Karusel", root =>
            {
                Karusel karusel = root.GetComponent<Karusel>();
                karusel.circles = new[] { Part("GUI/Windows/Arena/Karusel/circle1", root.transform), Part("GUI/Windows/Arena/Karusel/circle2", root.transform) };
                karusel.lines = new[] { Part("GUI/Windows/Arena/Karusel/line1", root.transform), Part("GUI/Windows/Arena/Karusel/line2", root.transform) };
                karusel.itemPositions = Enumerable.Range(1, 3).Select(i => Part("GUI/Windows/Arena/Karusel/place" + i, root.transform)).ToArray();
                karusel.items = Info.ratings.Select((rating, i) =>
                {
                    GameObject item = Part("GUI/Windows/Arena/Karusel/Arena" + rating.arenaId, root.transform);
                    KaruselItem k = item.AddComponent<KaruselItem>();
                    k.index = i;
                    k.material = new Material((Shader)null);
                    return item;
                }).ToArray();
            });

            // the session prefab of the offline server (SessionManager's localModel): GameSession and LocalServer wired to each other
            Engine.AddComponents("Session/Local", typeof(GameSession), typeof(LocalServer));
            Engine.AddBuilder("Session/Local", root => { Wire(root.GetComponent<GameSession>(), "server", root.GetComponent<LocalServer>()); Wire(root.GetComponent<LocalServer>(), "gameSession", root.GetComponent<GameSession>()); });
            Engine.AddBuilder("App", root =>
            {
                Wire(root.GetComponent<SessionManager>(), "localModel", Resources.Load("Session/Local"));
                RectTransform canvas = (RectTransform)root.GetComponent<App>().uiRoot.transform; // the UI's canvas, at its reference size
                canvas.sizeDelta = canvas.GetComponent<UnityEngine.UI.CanvasScaler>().referenceResolution;
                canvas.GetComponent<Canvas>().worldCamera = root.GetComponent<InfoPanelsManager>().infoPanelsCamera; // drawn by the app's camera
            });
            Engine.AddComponents("App/uiRoot", typeof(Canvas), typeof(UnityEngine.UI.CanvasScaler), typeof(RescaleTracer));
            Engine.AddBuilder("WaitingWindow", root => // the counter's item, copied 25 times, with its two images
            {
                WaitingCounterItem item = root.GetComponent<WaitingWindow>().counter.itemObject.AddComponent<WaitingCounterItem>();
                item.onImage = new GameObject("onImage"); item.onImage.transform.SetParent(item.transform, false);
                item.offImage = new GameObject("offImage"); item.offImage.transform.SetParent(item.transform, false);
            });
            Engine.AddComponents("Game", typeof(ChipsParallax));
            // the Game scene's second root, the battle UI (found as "UICanvas"), loaded with it
            Engine.AddComponents("UICanvas", typeof(GameUI));
            Engine.AddBuilder("UICanvas", root => { GameUI ui = root.GetComponent<GameUI>(); ui.game.transform.SetParent(null); ui.game = GameObject.Find("Game").GetComponent<Game>(); });
            Engine.AddComponents("UICanvas/playerControls1/moveTimeIndicator", typeof(UnityEngine.UI.Slider)); // the move time bars
            Engine.AddComponents("UICanvas/playerControls2/moveTimeIndicator", typeof(UnityEngine.UI.Slider));
            Engine.AddComponents("UICanvas/playerControls1/warriorButton0", typeof(UnityEngine.UI.Button)); // the warrior buttons press as buttons
            Engine.AddComponents("UICanvas/playerControls2/warriorButton0", typeof(UnityEngine.UI.Button));
            Engine.AddComponents("UICanvas/playerControls1/warriorButton0/particlesPrefab", typeof(ParticleSystem)); // a warrior button's vanishing effect
            Engine.AddComponents("UICanvas/playerControls2/warriorButton0/particlesPrefab", typeof(ParticleSystem));
            Engine.AddBuilder("UICanvas", root => // its animator, off until the button's last unit has gone, then plays the vanishing
            {
                foreach (PlayerControls controls in new[] { root.GetComponent<GameUI>().playerControls1, root.GetComponent<GameUI>().playerControls2 })
                {
                    controls.warriorButton0.animator.enabled = false;
                    Engine.SetDefaultState(controls.warriorButton0.animator, "disapear");
                }
            });
            Engine.AddBuilder("Game", root => // the race battle scene: no ship field
            {
                Game game = root.GetComponent<Game>();
                game.gameMode = GameMode.SimpleGame;
                SceneManager.LoadScene("UICanvas", LoadSceneMode.Additive);
                game.shipBattleField.transform.SetParent(null); game.shipBattleField = null;
                new GameObject("Canvas").transform.SetParent(root.transform, false); // where the battle loading screen leaves its pieces
                FieldView(game);
                game.battleField.raceAnchors = new GameObject[2]; // the two races' places, left and right
                for (int i = 0; i < 2; i++) { game.battleField.raceAnchors[i] = new GameObject("race" + (i + 1)); game.battleField.raceAnchors[i].transform.SetParent(game.battleField.transform, false); }
            });
            Engine.AddComponents("Game/HumanPlayerShip", typeof(HumanPlayer)); // the player of the sea battle
            // the players carry no race of their own: Game gives them the battle field's
            foreach (string player in new[] { "Game/HumanPlayer", "Game/AIPlayer", "Game/HumanPlayerShip" })
                Engine.AddBuilder(player, root => { Player p = root.GetComponent<Player>(); p.race.transform.SetParent(null); p.race = null; });
            // the tower (config/units: tower_<GameType>): a ground unit with one look per battle type
            Engine.AddComponents("Game/Battlefield/Tower", typeof(GroundUnit));
            Engine.AddBuilder("Game/Battlefield/Tower", root =>
            {
                foreach (string type in Enum.GetNames(typeof(BattlefieldType)))
                {
                    GameObject look = new GameObject(type);
                    look.transform.SetParent(root.transform, false);
                    new GameObject("look").transform.SetParent(look.transform, false);
                }
            });
            Engine.AddComponents("Game/Gates/90010", typeof(GroundUnit)); // the gate of the arena and of map 1 (Game/Gates/Gates.json)
            Engine.AddComponents("Game/Units/Spearman", typeof(SimpleUnit), typeof(Animator)); // unit 5001 (config/units)
            Engine.AddComponents("Game/Units/Spearman", typeof(UnitAnimatorController));
            Engine.AddBuilder("Game/Units/Spearman", root => { root.GetComponent<SimpleUnit>().id = 5001; Wire(root.GetComponent<UnitMotor>(), "_animator", root.GetComponent<Animator>()); });
            Engine.AddComponents("ChipBlow/effectAnimation", typeof(Animator)); // the blow of a collected chip plays its animation
            // the blows of the bonus chips (EffectsManager's sources), each a chip blow like it
            var blows = new[] { "Arrow", "Bomb", "Hammer", "Helmet", "Trubka" }.Concat(
                from color in new[] { "Blue", "Green", "Purple" } from level in "123" select color + "Bonus" + level).Concat(
                from level in "123" from variant in "12" select "RedBonus" + level + variant);
            foreach (string blow in blows)
            {
                Engine.AddComponents("Game/Effects/Chip" + blow + "Blow", typeof(ChipBlow));
                Engine.AddComponents("Chip" + blow + "Blow/effectAnimation", typeof(Animator));
            }
            // the awards: scroll sets of one to three scrolls on each side, and the collectors
            foreach (string side in new[] { "L", "R" })
                foreach (string ratio in new[] { "4x3", "16x9" })
                    for (int n = 1; n <= 3; n++)
                    {
                        string path = "GUI/Windows/Awards/Win" + n + "_" + side + "_" + ratio;
                        int count = n;
                        Engine.AddComponents(path, typeof(AwardAnimation));
                        for (int i = 1; i <= n; i++) Engine.AddComponents(path + "/" + i + "/AwardScroll", typeof(SpriteRenderer)); // its icon
                        Engine.AddBuilder(path, root => root.GetComponent<AwardAnimation>().scrolls =
                            Enumerable.Range(1, count).Select(i => Part(path + "/" + i + "/AwardScroll", root.transform).GetComponent<AwardScroll>()).ToArray());
                    }
            // a collector: an item (icon) for each reward it serves, one lamp of its timer, its animation's events on its animator;
            // the Show clip is the animator's default state
            foreach (var (collector, items) in new[] { ("Collector1", 2), ("Collector3", 4), ("Collector5", 7) })
            {
                Engine.AddComponents("GUI/Windows/Awards/" + collector, typeof(AwardCollector));
                Engine.AddBuilder("GUI/Windows/Awards/" + collector, root =>
                {
                    AwardCollector c = root.GetComponent<AwardCollector>();
                    c.animation = c.animator.gameObject.AddComponent<AwardCollectorAnimation>();
                    Engine.SetDefaultState(c.animator, "CollectorShow");
                    c.items = Enumerable.Range(1, items).Select(i =>
                    {
                        GameObject item = new GameObject("item" + i, typeof(SpriteRenderer), typeof(AwardCollectorItem));
                        item.transform.SetParent(root.transform, false);
                        return item.GetComponent<AwardCollectorItem>();
                    }).ToArray();
                    c.lampButton.lamps = new[] { new GameObject("lamp") };
                });
            }
            Engine.AddAnimationEvent("CollectorShow", "OnShowComplete");
            Engine.AddAnimationEvent("Hide", "OnHideComplete");
            Engine.AddComponents("SurrenderWindow/surrenderAnimation", typeof(Animator)); // the surrender window's animation and blurred screen
            Engine.AddComponents("SurrenderWindow/background/blurCamera", typeof(UnityStandardAssets.ImageEffects.BlurOptimized));
            // the chip prefabs, in ChipsCache's order of ChipKindLocal
            string[] chips = { "BlueRuna", "GreenRuna", "PurpleRuna", "RedRuna", "EmptyRuna", "Arrow", "Bomb", "Hammer", "Lightning", "BlueBonus", "GreenBonus", null,
                "RedBonus", null, null, "Chest", "Dreaminess", "BonusDreaminess", "BonusChest", "RedLightning", "LightningUnit" };
            for (int i = 0; i < chips.Length; i++)
            {
                if (chips[i] == null) continue;
                ChipKindLocal kind = (ChipKindLocal)i;
                Engine.AddComponents("Game/Chips/Chip" + chips[i], typeof(Chip));
                Engine.AddBuilder("Game/Chips/Chip" + chips[i], root => root.GetComponent<Chip>().kind = kind);
            }
            // the sea battle scene: its UI (the scene's "GUI") on the root, the game under it, a ship game with the sea battle
            // field; the player's ship on the left, the enemies come from the right
            Engine.AddComponents("Ship", typeof(ShipUI));
            Engine.AddBuilder("Ship", root =>
            {
                Ship stray = root.GetComponent<Ship>(); // the scene holds no ship of that name: the player's ship is the battle field's
                foreach (Component blank in new Component[] { stray.balistaArrowSprite, stray.balista })
                    UnityEngine.Object.DestroyImmediate(blank.gameObject, true);
                UnityEngine.Object.DestroyImmediate(stray, true);
                root.name = "GUI";
                ShipUI ui = root.GetComponent<ShipUI>();
                Game game = ui.game;
                game.name = "Game";
                game.gameMode = GameMode.ShipGame;
                game.battleField.transform.SetParent(null); game.battleField = null;
                FieldView(game);
                ShipBattleField field = game.shipBattleField;
                field.shipUI = ui;
                field.game = game;
                field.player.transform.position = new Vector3(-5, 0, 0);
                field.player.ship = Part("Game/Ship/PlayerShip", field.player.transform).GetComponent<Ship>();
                field.enemy.transform.position = new Vector3(9, 0, 0);
                // the list of the enemies to come: its item, the content panel with the scene's first copy of it, and its layout
                ShipScroll scroll = field.shipScroll;
                scroll.item = Resources.Load<GameObject>("Game/Ship/SeaUnitIcon");
                scroll.scrollrect = scroll.gameObject.AddComponent<UnityEngine.UI.ScrollRect>();
                scroll.ContentPanel = (RectTransform)new GameObject("ContentPanel").transform;
                scroll.ContentPanel.SetParent(scroll.transform, false);
                new GameObject("item").transform.SetParent(scroll.ContentPanel, false);
                scroll.verticalLayoutGroup = scroll.ContentPanel.gameObject.AddComponent<UnityEngine.UI.VerticalLayoutGroup>();
                scroll.contentSizeFitter = scroll.ContentPanel.gameObject.AddComponent<UnityEngine.UI.ContentSizeFitter>();
            });
            Engine.AddComponents("Game/Ship/SeaUnitIcon", typeof(UnityEngine.UI.LayoutElement));
            // the player's ship: its ballista's animator plays the shot at each Run trigger, the clip's end lets the arrow go
            Engine.AddComponents("Game/Ship/PlayerShip", typeof(Ship));
            Engine.AddComponents("PlayerShip/balista", typeof(Animator), typeof(BalistaAnimatorController));
            Engine.AddAnimationEvent("BalistaShot", "Shot");
            // an arrow: one look for the simple arrows (found as "Two") and one for each special arrow, each with its image and trail
            Engine.AddBuilder("Game/Ship/Arrow", root =>
            {
                foreach (string look in new[] { "Two", "Fire", "Slow", "Throw", "Dragon", "All" })
                {
                    GameObject arrow = new GameObject(look);
                    arrow.transform.SetParent(root.transform, false);
                    new GameObject("image", typeof(SpriteRenderer)).transform.SetParent(arrow.transform, false);
                    GameObject trail = new GameObject("trail", typeof(ParticleSystem));
                    trail.transform.SetParent(arrow.transform, false);
                    new GameObject("systems", typeof(SpriteRenderer)).transform.SetParent(trail.transform, false);
                }
            });
            // an arrow's hit and its splash in the water
            Engine.AddBuilder("Game/Hit", root => new GameObject("Hit", typeof(SpriteRenderer)).transform.SetParent(root.transform, false));
            Engine.AddComponents("Game/Ship/Water", typeof(SpriteRenderer));
            Engine.AddBuilder("Game/Ship/Water", root => { for (int i = 0; i < 2; i++) new GameObject("drop" + i, typeof(SpriteRenderer)).transform.SetParent(root.transform, false); });
            // the sea unit 1 (config/units) and the distance buoys
            Engine.AddComponents("Game/Ship/Buoy", typeof(BuoyEntity), typeof(BuoyWithDistance));
            // the sea battle's end: three doubloon digits, one lamp of its timer, and its balloon in the content, whose animator
            // starts in the show when the content appears
            Engine.AddComponents("SeaEndWindow/seaEndAnimation", typeof(Animator));
            Engine.AddBuilder("SeaEndWindow", root =>
            {
                SeaEndWindow window = root.GetComponent<SeaEndWindow>();
                window.doubloonSlots = Enumerable.Range(1, 3).Select(i => Part("SeaEndWindow/doubloonSlot", window.content.transform)).ToArray();
                window.doubloonValues = window.doubloonSlots.Select(slot => slot.AddComponent<UnityEngine.UI.Text>()).ToArray();
                window.lampButton.lamps = new[] { new GameObject("lamp") };
                window.seaEndAnimation.transform.SetParent(window.content.transform, false);
                Engine.SetDefaultState(window.seaEndAnimation.GetComponent<Animator>(), "animBalloonOn");
            });
            Engine.AddAnimationEvent("animBalloonOn", "ShowComplete");
            Engine.AddAnimationEvent("animBalloonOff", "HideComplete");

            // the scroll window's rolls: the clips of their animators send the roll's events (open: rolling out at its start,
            // close, close and open again for a new tab, the quick close)
            Engine.AddComponents("ScrollWindow/leftRoll", typeof(Animator));
            Engine.AddComponents("ScrollWindow/rightRoll", typeof(Animator));
            Engine.AddAnimationEvent("Meny_discovery", "RollOutStart", true);
            foreach (var (clip, events) in new[] { ("Meny_discovery", "OpenComplete"), ("Meny_close", "RollInComplete CloseComplete"),
                ("Meny_close_x", "RollInComplete RollOutStart OpenComplete"), ("Meny_close3", "RollInComplete CloseComplete") })
                foreach (string e in events.Split(' ')) Engine.AddAnimationEvent(clip, e);
            // its resource indicators (what the content's descriptor names for its tab)
            Engine.AddBuilder("ScrollWindow", root => root.GetComponent<ScrollWindow>().indicators.items =
                Enumerable.Range(1, 2).Select(i => Part("ScrollWindow/indicators/item" + i + "/ResourceIndicator", root.GetComponent<ScrollWindow>().indicators.transform)).ToArray());
            // the contents' navigation: a button for each of its indexes (the tabs, then the ways to other windows), each in its
            // container; a button's animator shows and hides it
            foreach (var (content, buttons) in new[] { ("AssaultWindowContent", 5), ("ForgeWindowContent", 4), ("HeroesWindowContent", 4) })
                Engine.AddBuilder(content, root => Navigation(content, root.GetComponent<ScrollWindowContent>().navigation, buttons));
            Engine.AddComponents("NavigationButton", typeof(Animator));
            Engine.AddAnimationEvent("Show", "ShowComplete");
            Engine.AddAnimationEvent("Hide", "HideComplete");

            // the contents of the scroll windows: the paged ones turn their pages with a page handler
            Engine.AddComponents("StorageWindowContentWithPages", typeof(ScrollWindowPageHandler));
            Engine.AddComponents("StorageWindowContentWithPages/itemPrefab", typeof(StorageItem));
            Engine.AddComponents("StoreWindowContentWithPages", typeof(ScrollWindowPageHandler));
            Engine.AddComponents("StoreWindowContentWithPages/itemPrefab", typeof(StoreItem));
            Engine.AddComponents("AssaultWindowContent", typeof(AssaultWindowUnitsContent));
            Engine.AddComponents("AssaultWindowContent/heroItemObject", typeof(HeroesHeroItem), typeof(CanvasRenderer)); // its heroes, pressed
            Engine.AddComponents("AssaultWindowContent/selectedHeroItem", typeof(CanvasRenderer));
            Engine.AddBuilder("AssaultWindowContent", root => // the navigation that the window shows is the one it disables buttons of
            {
                AssaultWindowContent content = root.GetComponent<AssaultWindowContent>();
                UnityEngine.Object.DestroyImmediate(content.parentScrollNavigation.gameObject, true);
                content.parentScrollNavigation = content.navigation;
            });
            Engine.AddComponents("AssaultWindowContent/unitItemObject", typeof(AssaultUnitItem), typeof(CanvasRenderer)); // its units, tapped
            Engine.AddComponents("AssaultWindowContent/selectedUnitItemObject", typeof(AssaultUnitItem), typeof(CanvasRenderer));
            // the images of its items: a hero's back and icon, a unit's icon
            foreach (string image in new[] { "heroItemObject/back", "heroItemObject/icon", "selectedHeroItem/back", "selectedHeroItem/icon", "unitItemObject/icon", "selectedUnitItemObject/icon" })
                Engine.AddComponents("AssaultWindowContent/" + image, typeof(UnityEngine.UI.Image));
            Arrows("AssaultWindowContent", "StorageWindowContentWithPages", "StoreWindowContentWithPages");
            // the store's and the storage's items' template, off in the prefab; their closing (the data's closing 1: cut, twisted
            // or rolled up), cut within the scroll window's mask
            foreach (string content in new[] { "StorageWindowContentWithPages", "StoreWindowContentWithPages" })
            {
                Engine.AddComponents(content, typeof(ScrollWindowClosing));
                Engine.AddBuilder(content, root => { root.transform.Find("itemPrefab").gameObject.SetActive(false); root.GetComponent<ScrollWindowClosing>().id = 1; });
            }
            Engine.AddComponents("ScrollWindow/contentContainer", typeof(UnityEngine.UI.Mask), typeof(UnityEngine.UI.Image));

            Engine.AddComponents("Config/netConfig", typeof(NetConfig));
            Engine.AddComponents("WarningRaidWindow", typeof(WarningWindow));
            Engine.AddComponents("LoadingBattle", typeof(BattleLoadingFader));
            // the battle loading screen's character (one, with its animator and one background)
            Engine.AddComponents("GUI/Windows/LoadingScreen/BattleCharacter", typeof(LoadingAnimationCharacter), typeof(Animator));
            Engine.AddBuilder("GUI/Windows/LoadingScreen/BattleCharacter", root => Wire(root.GetComponent<LoadingAnimationCharacter>(), "_backgrounds", new System.Collections.Generic.List<GameObject> { new GameObject("background") }));
            Engine.AddBuilder("LoadingBattle", root => root.GetComponent<BattleLoadingFader>().characters = new[] { Resources.Load<GameObject>("GUI/Windows/LoadingScreen/BattleCharacter") });
            // the City and the Map of the first episode: a child per building with its class, as their scenes hold them (the City's
            // building ids are the data's buildings, the Strike's and the Map's its levels); a building's button sends OnButtonClick
            var cityBuildings = new[] { (typeof(Tavern), 101), (typeof(Treasury), 102), (typeof(Shipyard), 103), (typeof(Wall), 104), (typeof(Strike), 1), (typeof(UnitHaunt), 106) };
            var mapBuildings = new[] { (typeof(Castle), 1), (typeof(Portal), 2), (typeof(Strike), 3), (typeof(Arena), 4), (typeof(Catapult), 5), (typeof(Reel), 6), (typeof(BossLair), 7), (typeof(Mine), 8) };
            foreach (var (building, _) in cityBuildings) Engine.AddComponents("City/" + building.Name, typeof(CityBuilding), typeof(UnityEngine.EventSystems.EventTrigger));
            foreach (var (building, _) in mapBuildings) MapBuildingPart("Map1", building);
            Engine.AddBuilder("City", root => Buildings(root.GetComponent<City>(), cityBuildings));
            Engine.AddComponents("Map1", typeof(Map));
            Engine.AddBuilder("Map1", root =>
            {
                Map map = root.GetComponent<Map>();
                map.id = 1;
                UnityEngine.Object.DestroyImmediate(map.Stronghold.gameObject, true); // no city on this map
                Buildings(map, mapBuildings);
            });

            // the loading windows between the main screen and the City or the Map: their animation shows, covers the screen
            // (the fade-in: the screens change under it), then hides; the button pressed moves up or down with it
            foreach (string direction in new[] { "MoveUp", "MoveDown" })
            {
                string window = "ArenaLoadingWindow_" + direction;
                Engine.AddComponents(window, typeof(ArenaLoadingWindow));
                Engine.AddComponents(window + "/arenaLoadingAnimation", typeof(ArenaLoadingAnimation), typeof(Animator), typeof(AnimatorTransition));
                Engine.AddBuilder(window, root =>
                {
                    ArenaLoadingWindow loading = root.GetComponent<ArenaLoadingWindow>();
                    loading.moveDown = direction == "MoveDown";
                    Engine.SetDefaultState(loading.arenaLoadingAnimation.GetComponent<Animator>(), "arenaLoadingShow");
                    AnimatorTransition transition = loading.arenaLoadingAnimation.GetComponent<AnimatorTransition>();
                    transition.from = "arenaLoadingShow";
                    transition.to = "arenaLoadingHide";
                });
            }
            Engine.AddAnimationEvent("arenaLoadingShow", "ShowStart");
            Engine.AddAnimationEvent("arenaLoadingShow", "ShowComplete");
            Engine.AddAnimationEvent("arenaLoadingHide", "HideComplete");
            // the loading window: its fade animator starts in the fade-in; a transition animation's moving element stops at its clip's end
            Engine.AddComponents("LoadingWindow/fadeAnimator", typeof(FadeAnimation));
            Engine.AddBuilder("LoadingWindow", root => Engine.SetDefaultState(root.GetComponent<LoadingWindow>().fadeAnimator, "birdEkranOff"));
            Engine.AddAnimationEvent("birdEkranOff", "FadeInComplete");
            Engine.AddAnimationEvent("birdEkranOn", "FadeOutComplete");
            foreach (string animation in new[] { "Zagruzka1_1", "Zagruzka1_2", "Zagruzka1_3", "Zagruzka1_4", "Zagruzka2_1", "Zagruzka3_1", "Zagruzzka4_1", "Zagruzzka5_1" })
            {
                Engine.AddBuilder("GUI/Windows/LoadingScreen/" + animation, root =>
                {
                    GameObject element = new GameObject("movingElement", typeof(Animator), typeof(LoadingMovingElement));
                    element.transform.SetParent(root.transform, false);
                    Engine.SetDefaultState(element.GetComponent<Animator>(), animation);
                });
                Engine.AddAnimationEvent(animation, "StopMovingAnimationEvent");
            }
            CityWindows();
            TreasuryAndCastleWindows();
            MapBuildingWindows();
            StoreWindows();
            ChestsAndAchievementsWindows();
            Hints();
            DeveloperConsole();
            SocialWindows();
            CityBuildingWindows();
            HeroesWindowJobs();
            MapBuildingJobs();
            BattleAbilities();
            TutorialAnchors();
            InfoPanels();
        }

        // The tutorial: its fade, button and container over every screen (on the app, in a "Tutorial" object; its button does
        // the current step's action), and its anchors where they stand: the battle UI's path to match (the path's animation,
        // its cells and the pig that runs along it, waking up as the drag starts; gone with its step), warrior button, pig at
        // the warrior button (the Tutorial/ButtonPig prefab's animation) and the battle unlocked (the UI's exit and pause
        // buttons hidden meanwhile).
        static void TutorialAnchors()
        {
            Engine.AddBuilder("App", root =>
            {
                Tutorial tutorial = root.GetComponent<Tutorial>();
                Transform holder = new GameObject("Tutorial").transform;
                holder.SetParent(root.transform, false);
                foreach (Transform part in new[] { tutorial.fade.transform, tutorial.button.transform, tutorial.container }) part.SetParent(holder, false);
                Engine.AddPersistentListener(tutorial.button.AddComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(tutorial.OnButtonClick));
            });
            Engine.AddComponents("TutorialPathAnimation/pig/pigAnimator", typeof(TutorialPathPigAnimation), typeof(AnimatorTransition));
            Engine.AddBuilder("TutorialPathAnimation", root =>
            {
                TutorialPathAnimation path = root.GetComponent<TutorialPathAnimation>();
                path.destroyOnHide = true; // gone with its step
                UnityEngine.Object.DestroyImmediate(path.rootObject, true);
                path.rootObject = null;
                TutorialPathPig pig = path.pig;
                pig.pathAnimation = path;
                UnityEngine.Object.DestroyImmediate(pig.pigAnimation.gameObject, true);
                pig.pigAnimation = pig.pigAnimator.GetComponent<TutorialPathPigAnimation>();
                pig.pigAnimator.GetComponent<AnimatorTransition>().condition = "Wakeup";
                pig.pigAnimator.GetComponent<AnimatorTransition>().to = "PigWakeup";
            });
            Engine.AddAnimationEvent("PigWakeup", "WakeupComplete");
            Engine.AddComponents("Tutorial/ButtonPig", typeof(TutorialPigAnimation), typeof(Animator));
            Engine.AddBuilder("UICanvas", root =>
            {
                GameObject warriorButton = root.GetComponent<GameUI>().playerControls1.warriorButton0.gameObject;
                Part("UICanvas/TutorialPathAnimation", Part("UICanvas/TutorialPathAnchor", root.transform).transform);
                Part("UICanvas/TutorialUnitButtonAnchor", root.transform);
                TutorialPigAnchor pig = Part("UICanvas/TutorialPigAnchor", root.transform).GetComponent<TutorialPigAnchor>();
                UnityEngine.Object.DestroyImmediate(pig.button, true);
                pig.button = warriorButton;
                Part("UICanvas/TutorialUnlockAnchor", root.transform);
            });
        }

        // The battle's pause and the units' abilities.
        static void BattleAbilities()
        {
            // the pause: the battle UI's background sides close over the field (a cave between them) and open again, each
            // side's machine playing its clip; the pause fade over it, its background clicked to resume
            foreach (string side in new[] { "leftSide", "rightSide" })
                Engine.AddComponents("UICanvas/background/" + side + "/machine", typeof(Animator));
            Engine.AddAnimationEvent("Close", "CloseComplete");
            Engine.AddAnimationEvent("Open", "OpenComplete");
            Engine.AddComponents("PauseFade", typeof(CanvasGroup));
            // the Game scene: the races' places left and right of the field's centre (its cameras are MapBuildingJobs')
            Engine.AddBuilder("Game", root =>
            {
                Game game = root.GetComponent<Game>();
                for (int i = 0; i < 2; i++) game.battleField.raceAnchors[i].transform.localPosition = new Vector3(i == 0 ? -5 : 5, 0, 0);
            });
            // the hero 11 (config/units: unit_<its kind>), a unit of the battle like the spearman, and its ability 21's template
            // (heroAbilityTemplate_21), whose effect's animator stands at the battle field's centre
            Engine.AddComponents("Game/Units/Sorcerer", typeof(Hero), typeof(Animator), typeof(UnitAnimatorController));
            Engine.AddBuilder("Game/Units/Sorcerer", root => Wire(root.GetComponent<UnitMotor>(), "_animator", root.GetComponent<Animator>()));
            Engine.AddComponents("Game/HeroAbilities/SymbolOfAttack", typeof(HeroSymbolOfAttackAbility));
            Engine.AddComponents("SymbolOfAttack/_abilityPrefab", typeof(Animator));
            // the boss 3011 (unit_3011), summoned into the cage (cage_0) that its animator's start state deploys, with the stun of
            // its skill 11015
            Engine.AddComponents("Game/Units/Golem", typeof(Boss), typeof(Animator), typeof(UnitAnimatorController), typeof(StunAbility));
            Engine.AddComponents("Golem/_abilityPrefab", typeof(Animator)); // the stun's effect over its target
            Engine.AddBuilder("Game/Units/Golem", root => { root.GetComponent<Boss>().id = 3011; Wire(root.GetComponent<UnitMotor>(), "_animator", root.GetComponent<Animator>()); });
            Engine.AddBuilder("Game/Cage", root => Engine.SetDefaultState(root.transform.Find("animator").GetComponent<Animator>(), "Enslavement_Hero_start"));
            // three more units of the spearmen's race (unit_5101 to 5103), the five kinds that a race's pet joins, and the pet 5501,
            // the pig (unit_5501), whose luck covers the units beside it
            foreach (var (unit, id) in new[] { ("Archer", 5101), ("Axeman", 5102), ("Maceman", 5103), ("Pig", 5501) })
            {
                Engine.AddComponents("Game/Units/" + unit, id == 5501 ? typeof(Pig) : typeof(SimpleUnit), typeof(Animator), typeof(UnitAnimatorController));
                Engine.AddBuilder("Game/Units/" + unit, root => { root.GetComponent<SimpleUnit>().id = id; Wire(root.GetComponent<UnitMotor>(), "_animator", root.GetComponent<Animator>()); });
            }
            // the map effects (Game/Effects/MapEffects): the chest and the dreaminess cloud that a line of their chips brings into
            // the field's centre (the game's units 6001 and 6000)
            foreach (var (effect, type) in new[] { ("Chest", typeof(ChestMapAbility)), ("Dreaminess", typeof(CloudMapAbility)) })
            {
                Engine.AddComponents("Game/Effects/MapEffects/" + effect, type);
                Engine.AddBuilder("Game/Effects/MapEffects/" + effect, root => Wire(root.GetComponent<BaseMapAbility>(), "_type", Enum.Parse(typeof(MapAbilityType), effect)));
            }
            // the chest over its carrier: its animator ends (the exit state) at the End trigger, when the chest is used at the base,
            // and the carrier goes back to the battle
            Engine.AddComponents("Chest/unitEffectPrefab", typeof(Animator), typeof(AnimatorTransition));
            Engine.AddBuilder("Game/Effects/MapEffects/Chest", root =>
            {
                AnimatorTransition end = root.transform.Find("unitEffectPrefab").GetComponent<AnimatorTransition>();
                end.condition = "End";
                end.to = "exit";
            });
        }

        // The camera looks at the 6x6 field (cells of 1.76) so that it fills the screen's height: a cell is 120 points,
        // cell (x, y) counted from the top left has its centre at screen point (340 + 120x, 660 - 120y).
        static void FieldView(Game game)
        {
            game.gameCamera.transform.position = new Vector3(0, 0, -10);
            game.gameCamera.orthographicSize = game.MAP_HEIGHT * game.CELL_HEIGHT / 2;
            BoxCollider field = game.transform.Find("fieldCollider").gameObject.AddComponent<BoxCollider>();
            field.size = new Vector3(game.MAP_WIDTH * game.CELL_WIDTH, game.MAP_HEIGHT * game.CELL_HEIGHT, 1);
            Wire(game, "fieldCollider", field);
        }

        // The windows of the Treasury (the forge), of the Castle (the heroes) and of the Arena.
        static void TreasuryAndCastleWindows()
        {
            // the forge: its closing info, its forging tab and its items list
            Engine.AddComponents("ForgeWindowContent", typeof(ScrollWindowClosing));
            Engine.AddComponents("ForgeWindowContent/forgingTabLeft", typeof(ForgeForgingTab));
            Engine.AddComponents("ForgeWindowContent/itemsList", typeof(ForgeItemsList));
            Engine.AddComponents("ForgeWindowContent/forgingTabLeft/itemObject", typeof(ForgeForgingItem)); // the lists' item templates
            Engine.AddComponents("ForgeWindowContent/itemsList/itemObject", typeof(ForgeItem));
            Arrows("ForgeWindowContent/forgingTabLeft", "ForgeWindowContent/itemsList");
            // the enhance and refinement tabs (nested prefabs), in which the items list shows its selected item
            Engine.AddComponents("ForgeRefinementTab/beforeParamObject", typeof(ForgeRefinementParamItem));
            Engine.AddComponents("ForgeRefinementTab/afterParamObject", typeof(ForgeRefinementParamItem));
            Engine.AddBuilder("ForgeWindowContent", root =>
            {
                ForgeWindowContent forge = root.GetComponent<ForgeWindowContent>();
                ForgeItemsList list = forge.itemsList.GetComponent<ForgeItemsList>();
                UnityEngine.Object.DestroyImmediate(list.enhanceTab.gameObject, true);
                UnityEngine.Object.DestroyImmediate(list.refinementTab.gameObject, true);
                list.enhanceTab = Part("ForgeWindowContent/enhanceTab/ForgeEnhanceTab", forge.enhanceTab.transform).GetComponent<ForgeEnhanceTab>();
                list.refinementTab = Part("ForgeWindowContent/refinementTab/ForgeRefinementTab", forge.refinementTab.transform).GetComponent<ForgeRefinementTab>();
            });

            // the heroes window: its closing info; its tabs are prefabs of their own, loaded as they are first shown
            Engine.AddComponents("HeroesWindowContent", typeof(ScrollWindowClosing));
            Engine.AddBuilder("HeroesWindowContent", root =>
            {
                HeroesWindowContent heroes = root.GetComponent<HeroesWindowContent>();
                foreach (GameObject tab in new[] { heroes.itemsTab, heroes.skillsTab, heroes.hallTab }) UnityEngine.Object.DestroyImmediate(tab, true);
                heroes.itemsTab = heroes.skillsTab = heroes.hallTab = null;
            });
            // the items tab: the hero's list and the items list (at its right), the hero's upgrade
            Engine.AddComponents("GUI/Windows/HeroesWindowItemsTab", typeof(HeroesItemsTab), typeof(HeroesItemsRightTab), typeof(HeroUpgradeDataSource));
            Engine.AddComponents("HeroesWindowItemsTab/heroItemObject", typeof(HeroesHeroItem), typeof(CanvasRenderer)); // a hero is a UI element
            Engine.AddComponents("HeroesWindowItemsTab/itemObject", typeof(HeroesItem), typeof(CanvasRenderer)); // an item is a UI element
            Arrows("HeroesWindowItemsTab");
            foreach (string image in new[] { "heroItemObject/back", "heroItemObject/icon", "itemObject/back", "itemObject/icon" }) // a hero's and an item's back and icon
                Engine.AddComponents("HeroesWindowItemsTab/" + image, typeof(UnityEngine.UI.Image));
            Engine.AddBuilder("GUI/Windows/HeroesWindowItemsTab", root => // the expel shutter's three parts, each with its image, and its tab
            {
                HeroExpelShutter shutter = root.GetComponent<HeroesItemsTab>().expelShutter;
                shutter.heroesItemsTab = root.GetComponent<HeroesItemsTab>();
                root.GetComponent<HeroesItemsTab>().doll.transform.localPosition = new Vector3(-4, 0, 0); // the doll on the window's left
                shutter.shutterImages = Enumerable.Range(0, 3).Select(i => Part("HeroesWindowItemsTab/expelShutter/part" + i, shutter.transform).AddComponent<UnityEngine.UI.Image>()).ToArray();
                shutter.shutterParts = shutter.shutterImages.Select(image => image.transform).ToArray();
            });
            foreach (string kind in Enum.GetNames(typeof(HeroKind))) // the hero's doll of each kind, its items drawn as sprites
            {
                Engine.AddComponents("GUI/Windows/Heroes/Hero" + kind, typeof(HeroDoll));
                foreach (string part in new[] { "helmet", "weapon", "armor" }) Engine.AddComponents("Hero" + kind + "/" + part, typeof(SpriteRenderer));
                Engine.AddBuilder("GUI/Windows/Heroes/Hero" + kind, root => // its parts apart: the helmet above the armor, the weapon at its side
                {
                    HeroDoll doll = root.GetComponent<HeroDoll>();
                    doll.helmet.transform.localPosition = new Vector3(0, 1.5f, 0);
                    doll.weapon.transform.localPosition = new Vector3(1.5f, 0, 0);
                });
            }
            // the arena window (a root window): the arrows of its enemies' list
            Arrows("ArenaWindow");
        }

        // The heroes window's jobs: the hall's calls and hire, the items' equipping, the skills' upgrades.
        static void HeroesWindowJobs()
        {
            // the app's tutorial, whose chapter the hall asks (a player past the tutorial has none)
            Engine.AddComponents("App", typeof(Tutorial));
            // the camera that draws the UI (the expel shutter's screenshot of the hero), in the app's canvas
            Engine.AddBuilder("App", root =>
            {
                GameObject canvas = new GameObject("Canvas");
                canvas.transform.SetParent(root.transform, false);
                new GameObject("UICamera", typeof(Camera)).transform.SetParent(canvas.transform, false);
            });
            // the hall tab: its scroll of calls for a hero, an item for each call's product (its buy button and the Inspector's
            // call to the hall), the tree that brings the called hero (its animator, the bird, the hero's strip) and the called
            // hero's item, whose hire button hires the hero (the Inspector's call)
            string[] calls = { "heroCallBlueTomes", "heroCallBlueMasks" };
            Engine.AddComponents("GUI/Windows/HeroesWindowHallTab", typeof(HeroesHallTab));
            Engine.AddComponents("HeroesWindowHallTab/resourcesScroll", typeof(UnityEngine.UI.ScrollRect));
            Engine.AddComponents("HeroesWindowHallTab/heroHallTree/tree", typeof(helpToTreeAnimations), typeof(Animator));
            Engine.AddComponents("HeroesWindowHallTab/heroHallTree/tree/Vertolet", typeof(managerLess4));
            Engine.AddComponents("HeroesWindowHallTab/heroHallTree/tree/Poloska", typeof(HeroesHallHeroPoloska));
            Engine.AddComponents("HeroesWindowHallTab/heroHallTree/heroItem/hireBtn", typeof(UnityEngine.UI.Image));
            foreach (string call in calls)
            {
                Engine.AddComponents("HeroesWindowHallTab/resourcesScroll/" + call, typeof(HeroHailResourceItem));
                Engine.AddComponents(call + "/buyButton", typeof(UnityEngine.UI.Button));
            }
            Engine.AddBuilder("GUI/Windows/HeroesWindowHallTab", root =>
            {
                HeroesHallTab hall = root.GetComponent<HeroesHallTab>();
                foreach (string call in calls)
                {
                    BuyButton buy = Part("HeroesWindowHallTab/resourcesScroll/" + call, hall.resourcesScroll.transform).GetComponent<HeroHailResourceItem>().buyButton;
                    Sells(buy, call);
                    Engine.AddPersistentListener(buy.onBuySuccess, new UnityEngine.Events.UnityAction<SimpleProduct>(hall.callHeroForProduct));
                }
                HeroesHallItem hero = hall.heroHallTree.heroItem;
                Engine.AddPersistentListener(hero.hireBtn.onClick, new UnityEngine.Events.UnityAction(hero.OnButtonClick));
            });

            // the skills tab: the heroes' list (UI elements, each with its back and icon) and the selected hero's skills, each
            // with its icons and its upgrade buttons (the Inspector's calls)
            Engine.AddComponents("GUI/Windows/HeroesWindowSkillsTab", typeof(HeroesSkillsTab));
            Engine.AddComponents("HeroesWindowSkillsTab/heroItemObject", typeof(HeroesHeroItem), typeof(CanvasRenderer));
            foreach (string image in new[] { "heroItemObject/back", "heroItemObject/icon" })
                Engine.AddComponents("HeroesWindowSkillsTab/" + image, typeof(UnityEngine.UI.Image));
            Engine.AddComponents("HeroesWindowSkillsTab/skillItemObject", typeof(HeroesSkillsItem));
            foreach (string icon in new[] { "icon", "disabledIcon" })
                Engine.AddComponents("HeroesWindowSkillsTab/skillItemObject/" + icon, typeof(HeroSkillItem), typeof(UnityEngine.UI.Image), typeof(CanvasRenderer));
            foreach (string button in new[] { "upgradeButton", "disabledUpgradeButton" })
                Engine.AddComponents("HeroesWindowSkillsTab/skillItemObject/" + button, typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("GUI/Windows/HeroesWindowSkillsTab", root =>
            {
                HeroesSkillsItem skill = root.GetComponent<HeroesSkillsTab>().skillItemObject.GetComponent<HeroesSkillsItem>();
                foreach (GameObject button in new[] { skill.upgradeButton, skill.disabledUpgradeButton })
                    Engine.AddPersistentListener(button.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(skill.OnUpgradeButtonClick));
            });
        }

        // The windows of the map's buildings: the reel, the boss lair's enslaving and the mine (the catapult's raid window needs only data).
        static void MapBuildingWindows()
        {
            // the reel: its navigation's one button (any press refreshes the items), its refresh button's animator, the bird that
            // carries the reward (its frame events), the reward shown and the wheel's twelve slots, each with its reward item
            Engine.AddBuilder("ReelWindowContent", root =>
            {
                ReelWindowContent content = root.GetComponent<ReelWindowContent>();
                Navigation("ReelWindowContent", content.navigation, 1);
                content.slots = Enumerable.Range(0, 12).Select(i => Part("ReelWindowContent/slot" + i, root.transform).transform).ToArray();
            });
            Engine.AddComponents("ReelWindowContent/refreshButton", typeof(Animator));
            Engine.AddComponents("ReelWindowContent/mainAnimatorsController/MainBird", typeof(AttackCollision));
            Engine.AddComponents("ReelWindowContent/rewardItem", typeof(UnityEngine.UI.Image));
            for (int i = 0; i < 12; i++) Engine.AddComponents("ReelWindowContent/slot" + i, typeof(ReelItemReward), typeof(UnityEngine.UI.Image));
            // the boss's enslaving: its data source (the boss's enslaving as an upgrade)
            Engine.AddComponents("BossEnslaveWindowContent", typeof(BossEnslaveDataSource));
            // the mine: its data source (the mine's levels as upgrades)
            Engine.AddComponents("MineWindowContent", typeof(MineUpgradeDataSource));
        }

        // The jobs of the map's buildings: the raids, the reel's spin, the boss's enslaving, the mine's yield, the take-overs.
        static void MapBuildingJobs()
        {
            // the raid window: two targets in its content, each with its five swords and their holes, its rewards' item (the
            // first; more are copied from it) and its play button, which plays the target (the Inspector's call with its index)
            for (int i = 0; i < 2; i++)
            {
                Engine.AddComponents("RaidWindowContent/item" + i, typeof(RaidDificulityItem));
                Engine.AddComponents("RaidWindowContent/item" + i + "/playButton", typeof(UnityEngine.UI.Button));
            }
            Engine.AddBuilder("RaidWindowContent", root =>
            {
                RaidWindowContent content = root.GetComponent<RaidWindowContent>();
                for (int i = 0; i < 2; i++)
                {
                    RaidDificulityItem item = Part("RaidWindowContent/item" + i, content.content).GetComponent<RaidDificulityItem>();
                    item.swords = Enumerable.Range(1, 5).Select(n => Part("RaidWindowContent/item" + i + "/sword" + n, item.allSwords.transform)).ToArray();
                    item.swordHoles = Enumerable.Range(1, 5).Select(n => Part("RaidWindowContent/item" + i + "/swordHole" + n, item.allSwordHoles.transform)).ToArray();
                    new GameObject("item_0", typeof(UnityEngine.UI.Image)).transform.SetParent(item.GiftContent, false);
                    Engine.AddPersistentListener(Part("RaidWindowContent/item" + i + "/playButton", item.transform).GetComponent<UnityEngine.UI.Button>().onClick,
                        new UnityEngine.Events.UnityAction<int>(content.OnChoiceDifficultAndPlay), i);
                }
            });
            // the raid's map: a Raid building on its first level (the buildings' ids count from the raid's map)
            Engine.AddComponents("MapRaid", typeof(Map));
            MapBuildingPart("MapRaid", typeof(Raid));
            Engine.AddComponents("Raid/clouds", typeof(MapClouds)); // its clouds, coloured by the raid's danger
            Engine.AddBuilder("MapRaid", root =>
            {
                Map map = root.GetComponent<Map>();
                map.id = 11;
                UnityEngine.Object.DestroyImmediate(map.Stronghold.gameObject, true);
                Buildings(map, new[] { (typeof(Raid), 1) });
            });
            // the take-overs: the maps of episodes 2 and 3, a Castle each on its first level; each map's list of the three
            // episodes (a button for each, which opens its map); the warnings of a raid and of captured levels, their
            // animation telling them shown (then their lamp's timer closes them)
            foreach (var (episode, level) in new[] { (2, 9), (3, 10) })
            {
                Engine.AddComponents("Map" + episode, typeof(Map));
                MapBuildingPart("Map" + episode, typeof(Castle));
                Engine.AddBuilder("Map" + episode, root =>
                {
                    Map map = root.GetComponent<Map>();
                    map.id = episode;
                    UnityEngine.Object.DestroyImmediate(map.Stronghold.gameObject, true);
                    Buildings(map, new[] { (typeof(Castle), level) });
                });
            }
            Engine.AddComponents("GUI/Map/MapNavigationButton", typeof(UnityEngine.UI.Button));
            foreach (string map in new[] { "Map1", "Map2", "Map3" })
                Engine.AddBuilder(map, root =>
                {
                    MapsList list = Part(map + "/MapsList", root.transform).GetComponent<MapsList>();
                    UnityEngine.Object.DestroyImmediate(list.map.gameObject, true);
                    list.map = root.GetComponent<Map>();
                    UnityEngine.Object.DestroyImmediate(list.transform.Find("buttonPrefab").gameObject, true);
                    Wire(list, "buttonPrefab", Resources.Load<GameObject>("GUI/Map/MapNavigationButton"));
                });
            Engine.AddComponents("WarningZombieWindow", typeof(WarningWindow));
            foreach (string warning in new[] { "WarningRaidWindow", "WarningZombieWindow" })
            {
                Engine.AddComponents(warning + "/warningAnimator", typeof(WarningAnimation));
                Engine.AddBuilder(warning, root =>
                {
                    WarningWindow window = root.GetComponent<WarningWindow>();
                    UnityEngine.Object.DestroyImmediate(window.warningAnimation.gameObject, true);
                    window.warningAnimation = window.warningAnimator.GetComponent<WarningAnimation>();
                    window.lampButton.lamps = new[] { new GameObject("lamp") };
                });
            }
            // a battle given up: the Game scene's cameras, which the surrender window's blurred screen draws, and the events of
            // its animation's clips (the way back, then its end)
            Engine.AddBuilder("Game", root =>
            {
                GameObject gui = new GameObject("GUI");
                gui.transform.SetParent(root.transform, false);
                foreach (var (camera, parent) in new[] { ("MainCamera", root.transform), ("Camera", gui.transform), ("EffectsCamera", root.transform) })
                    new GameObject(camera, typeof(Camera)).transform.SetParent(parent, false);
            });
            for (int i = 1; i <= 6; i++)
                foreach (string e in new[] { "StartExit", "AnimationComplete" }) Engine.AddAnimationEvent("anim" + i, e);
            // the game's logic (the take-overs of completed levels, the mines mining), in the App scene
            Engine.AddComponents("App", typeof(GameLogic));
            // the mine: its collect button takes the yield (the Inspector's call)
            Engine.AddComponents("MineWindowContent/collectButton", typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("MineWindowContent", root => Engine.AddPersistentListener(root.transform.Find("collectButton").GetComponent<UnityEngine.UI.Button>().onClick,
                new UnityEngine.Events.UnityAction(root.GetComponent<MineWindowContent>().OnCollectButtonClick)));
            // the boss's enslaving: its upgrade controller, which buys the enslaving with the window's buy button (a button
            // that buys the product the controller gives it)
            Engine.AddComponents("BossEnslaveWindowContent", typeof(UpgradeController));
            Engine.AddComponents("BossEnslaveWindowContent/buyButton", typeof(UnityEngine.UI.Button));
            // the time slot panels of the boss's enslaving, of the mine and of the unit's upgrade: their speed-up buttons, and their
            // bottom part (the monster and the clock) that the panel tells when its slot starts and completes
            foreach (string content in new[] { "BossEnslaveWindowContent", "MineWindowContent", "UpgradeWindowContent" })
            {
                Engine.AddComponents(content + "/timeSlotPanel", typeof(BottonPart));
                Engine.AddComponents(content + "/timeSlotPanel/speedUpButton", typeof(UnityEngine.UI.Button));
                Engine.AddBuilder(content, root => Wire(root.transform.Find("timeSlotPanel").GetComponent<BottonPart>(), "timePanel", root.transform.Find("timeSlotPanel").GetComponent<TimeSlotPanel>()));
            }
            Engine.AddBuilder("BossEnslaveWindowContent", root =>
            {
                UpgradeController controller = root.GetComponent<UpgradeController>();
                BuyButton buy = root.transform.Find("buyButton").GetComponent<BuyButton>();
                Sells(buy);
                UnityEngine.Object.DestroyImmediate(((BuyButton)typeof(UpgradeController).GetField("buyButton", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(controller)).gameObject, true);
                Wire(controller, "buyButton", buy);
                LastLevel(controller);
            });
            // the reel: its doubloons button spins the wheel (the Inspector's call); three coins, whose animators drop one (the
            // state its eventer waits for) at the End trigger; the carriage rolls the reward out at its go trigger
            for (int i = 1; i <= 3; i++) Engine.AddComponents("ReelWindowContent/mainAnimatorsController/coin" + i, typeof(Animator), typeof(AnimatorTransition));
            Engine.AddComponents("ReelWindowContent/mainAnimatorsController/Carriage", typeof(AnimatorTransition));
            Engine.AddComponents("ReelWindowContent/mainAnimatorsController/_fishIndicator", typeof(Animator)); // the fish moves the arrow as the coin drops
            Engine.AddComponents("ReelWindowContent/countContainer", typeof(UnityEngine.UI.Text)); // the reward's count
            Engine.AddBuilder("ReelWindowContent", root =>
            {
                ReelWindowContent content = root.GetComponent<ReelWindowContent>();
                Engine.AddPersistentListener(root.transform.Find("doublonsButton").GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(content.StartReel));
                Transform controller = root.transform.Find("mainAnimatorsController");
                Wire(controller.GetComponent<ReelAnimatorsController>(), "Coins", Enumerable.Range(1, 3).Select(i =>
                {
                    AnimatorTransition coin = Part("ReelWindowContent/mainAnimatorsController/coin" + i, controller).GetComponent<AnimatorTransition>();
                    coin.condition = "End";
                    coin.to = "exit";
                    return coin.GetComponent<Animator>();
                }).ToArray());
                AnimatorTransition carriage = controller.Find("Carriage").GetComponent<AnimatorTransition>();
                carriage.condition = "go";
                carriage.to = "outOfTelegka";
                foreach (Transform slot in content.slots) // a slot's count label sits on its panel, which hides while the bird takes the slot's item
                {
                    Transform panel = new GameObject("countPanel").transform, back = new GameObject("countBack").transform;
                    panel.SetParent(slot, false);
                    back.SetParent(panel, false);
                    slot.GetComponent<ReelItemReward>().countLabel.transform.SetParent(back, false);
                }
            });
        }

        // The windows of the main screen's and the City's buttons.
        static void CityWindows()
        {
            // the achievements: the banners (one, banner 1, with its puzzles 110 and 120 among its buttons, each with its image
            // when complete, and its reward, achievement 100, in both reward slots) and their arrows
            foreach (int id in new[] { 110, 120 })
            {
                Engine.AddComponents("AchieveWindowContent/banners/BannerItem/PuzzleItem" + id, typeof(PuzzleItem));
                Engine.AddComponents("PuzzleItem" + id + "/enabled", typeof(UnityEngine.UI.Image));
            }
            Engine.AddBuilder("AchieveWindowContent", root =>
            {
                AchieveBanners banners = root.GetComponent<AchieveWindowContent>().banners;
                ScrollWindowContentWithArrows withArrows = banners; // the arrows follow the banners' scroll
                UnityEngine.Object.DestroyImmediate(withArrows.scroll.gameObject, true);
                withArrows.scroll = banners.scroll;
                BannerItem banner = Part("AchieveWindowContent/banners/BannerItem", banners.transform).GetComponent<BannerItem>();
                banner.BannerId = 1;
                banner.bunnerAchievsId = new[] { 100, 100 };
                banner.puzzles = new[] { 110, 120 }.Select(id =>
                {
                    PuzzleItem puzzle = Part("AchieveWindowContent/banners/BannerItem/PuzzleItem" + id, banner.buttons.transform).GetComponent<PuzzleItem>();
                    puzzle.puzzleId = id;
                    return puzzle;
                }).ToArray();
                banners.items = new[] { banner };
                // the puzzle's rewards panel: its reward item (the first; more are copied from it) with its icon and count
                PuzzleRewardsItem reward = root.GetComponent<AchieveWindowContent>().puzzleRewards.rewardsPanel.rewardItemObject.AddComponent<PuzzleRewardsItem>();
                reward.icon = Part("AchieveWindowContent/rewardItem/icon", reward.transform).AddComponent<UnityEngine.UI.Image>();
                reward.countLabel = Part("AchieveWindowContent/rewardItem/countLabel", reward.transform).AddComponent<UnityEngine.UI.Text>();
            });
            // the receive buttons of the puzzle's and the banner's rewards fill as their progress; a banner reward's bag is animated
            foreach (string rewards in new[] { "puzzleRewards", "bannerReward1", "bannerReward2" })
                Engine.AddComponents("AchieveWindowContent/" + rewards + "/receiveProgressButton", typeof(UnityEngine.UI.Button), typeof(UnityEngine.UI.Image));
            foreach (string rewards in new[] { "bannerReward1", "bannerReward2" })
                Engine.AddComponents("AchieveWindowContent/" + rewards + "/bag", typeof(Animator));
            Arrows("AchieveWindowContent/banners");

            // the tavern: its train tab, with a widget to buy and one to train for each of a race's five units (the City's race
            // is its episode, 6)
            Engine.AddComponents("TrainWindowContent/trainTab", typeof(TrainMainTab));
            Engine.AddBuilder("TrainWindowContent", root =>
            {
                TrainMainTab tab = root.GetComponent<TrainWindowContent>().trainTab.GetComponent<TrainMainTab>();
                tab.BuyUnitWidgets = Enumerable.Range(1, 5).Select(i => Part("TrainWindowContent/trainTab/buy" + i + "/BuyUnitWidget", tab.transform).GetComponent<BuyUnitWidget>()).ToArray();
                tab.TrainUnitWidgets = Enumerable.Range(1, 5).Select(i => Part("TrainWindowContent/trainTab/train" + i + "/TrainUnitWidget", tab.transform).GetComponent<TrainUnitWidget>()).ToArray();
            });

            // the unit's upgrade (the UnitHaunt's unit): the data source of its levels
            Engine.AddComponents("UpgradeWindowContent", typeof(UnitUpgradeDataSource));
            foreach (string button in new[] { "buyButton", "timeSlotPanel/speedUpButton" }) // its resource buttons press as buttons
                Engine.AddComponents("UpgradeWindowContent/" + button, typeof(UnityEngine.UI.Button));
        }

        // The social screens: the sign-in buttons and the shipyard's social records.
        static void SocialWindows()
        {
            // StartLogin's OK (sign-in) and Play buttons, dimmed through their images
            Engine.AddComponents("StartLogin/okButton", typeof(UnityEngine.UI.Image));
            Engine.AddComponents("StartLogin/playButton", typeof(UnityEngine.UI.Image));
            // the settings' sign-in button (its image dims while logged in) and the social icon and button shown while logged in
            Engine.AddComponents("SettingsWindow", typeof(SettingsSocial));
            Engine.AddComponents("SettingsWindow/socialConnectButton", typeof(SocialConnectButton), typeof(UnityEngine.UI.Image), typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("SettingsWindow", root => Part("SettingsWindow/socialConnectButton", root.transform));
            // the shipyard's social records, with their social server client
            Engine.AddComponents("ShipYard", typeof(ShipYardSocialRecordsUpdater));
            Engine.AddComponents("ShipYard/socialApi", typeof(SocialEventHandler));
        }

        // The store's and the storage's windows and the teeth window.
        static void StoreWindows()
        {
            // the store: an item's buy button presses as a button, buys the item's product (the store item sets it) and tells the
            // item (the Inspector's call); the effects of a purchase, the stars and the storage button's icon
            Engine.AddComponents("StoreWindowContentWithPages/itemPrefab/buyButton", typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("StoreWindowContentWithPages", root =>
            {
                StoreItem item = root.GetComponent<StoreWindowContentWithPages>().itemPrefab.GetComponent<StoreItem>();
                BuyButton buy = item.transform.Find("buyButton").GetComponent<BuyButton>();
                Sells(buy);
                Engine.AddPersistentListener(buy.onBuySuccess, new UnityEngine.Events.UnityAction<SimpleProduct>(item.BuyPressed));
            });
            Engine.AddComponents("StoreWindowContentWithPages", typeof(BuyItemWindowAnimator));
            Engine.AddComponents("StoreWindowContentWithPages/buyEffect", typeof(ParticleSystem));
            Engine.AddComponents("StoreWindowContentWithPages/buttonAnimator", typeof(Animator));
            // the storage: its items are UI elements; a tap on an owned one opens its sale panel (an info panel)
            Engine.AddComponents("StorageWindowContentWithPages/itemPrefab", typeof(CanvasRenderer));
            Engine.AddComponents("GUI/InfoPanels/StorageSalePanel", typeof(InfoPanel), typeof(BoxCollider2D)); // a tap outside its box closes it
            Engine.AddComponents("GUI/InfoPanels/StorageItemPanel", typeof(InfoPanel), typeof(BoxCollider2D)); // a held item's panel
            Engine.AddBuilder("GUI/InfoPanels/StorageSalePanel", root =>
            {
                StorageSalePanel panel = root.GetComponent<StorageSalePanel>();
                Engine.AddPersistentListener(panel.saleButton.onClick, new UnityEngine.Events.UnityAction(panel.OnSaleButtonClick));
            });

            // the teeth window (a pop-up): an item for each of the data's teeth packs, its scroll's mask with the canvas it
            // moves, its animator opening the scroll (the default state) and closing it at the end trigger
            Engine.AddComponents("TeethWindow", typeof(SortingOrderAdjuster));
            Engine.AddComponents("TeethWindow/animator", typeof(AnimatorTransition));
            for (int i = 1; i <= 2; i++) Engine.AddComponents("TeethWindow/item" + i, typeof(TeethItem));
            Engine.AddBuilder("TeethWindow", root =>
            {
                Wire(root.GetComponent<TeethWindow>(), "items", Enumerable.Range(1, 2).Select(i => Part("TeethWindow/item" + i, root.transform).GetComponent<TeethItem>()).ToArray());
                new GameObject("canvas", typeof(RectTransform)).transform.SetParent(root.transform.Find("CanvasMask"), false);
                ((RectTransform)root.transform.Find("ActiveRect")).sizeDelta = new Vector2(8, 6); // the scroll, in the screen's middle: a tap outside closes it
                Animator animator = root.transform.Find("animator").GetComponent<Animator>();
                Engine.SetDefaultState(animator, "ArrSwitokAnim_Start");
                AnimatorTransition transition = animator.GetComponent<AnimatorTransition>();
                transition.condition = "end";
                transition.to = "ArrSwitokAnim_End";
            });
        }

        // The hints over the screens (Hint.Show loads a cloud and a character).
        static void Hints()
        {
            // the waiting purchase's cloud with its text, and the two characters, whose animator hides them (the Hide
            // clip's end, OnHideComplete) as its Hide parameter turns on
            Engine.AddComponents("GUI/Hints/WaitingPurchaseHintCloud", typeof(HintCloud), typeof(WaitingPurchaseHint));
            Engine.AddBuilder("GUI/Hints/WaitingPurchaseHintCloud", root => root.GetComponent<HintCloud>().canHideByClick = false); // it hides when the purchase ends
            // the buy-resource hint (a product the player can't afford): a buy button for the store's product of the resource, and a
            // button to the teeth window
            Engine.AddComponents("GUI/Hints/BuyResourceHintCloud", typeof(HintCloud), typeof(HintBuyResource));
            Engine.AddComponents("BuyResourceHintCloud/_buyButton", typeof(UnityEngine.UI.Button));
            Engine.AddComponents("BuyResourceHintCloud/teethWindowBtn", typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("GUI/Hints/BuyResourceHintCloud", root =>
            {
                HintBuyResource hint = root.GetComponent<HintBuyResource>();
                Sells(root.transform.Find("_buyButton").GetComponent<BuyButton>());
                Engine.AddPersistentListener(hint.teethWindowBtn.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(hint.ShowTeethWindow));
            });
            Engine.AddComponents("App/button", typeof(UnityEngine.UI.Button)); // the hint's own button hides it
            Engine.AddBuilder("App", root => Engine.AddPersistentListener(root.GetComponent<Hint>().button.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(root.GetComponent<Hint>().Hide)));
            foreach (string character in new[] { "HintCharacter1", "HintCharacter2" })
            {
                Engine.AddComponents("GUI/Hints/" + character, typeof(HintCharacter));
                Engine.AddComponents(character + "/characterAnimator", typeof(HintCharacterAnimation), typeof(AnimatorTransition));
                Engine.AddBuilder("GUI/Hints/" + character, root =>
                {
                    HintCharacter hint = root.GetComponent<HintCharacter>();
                    UnityEngine.Object.DestroyImmediate(hint.characterAnimation.gameObject, true);
                    hint.characterAnimation = hint.characterAnimator.GetComponent<HintCharacterAnimation>();
                    AnimatorTransition transition = hint.characterAnimator.GetComponent<AnimatorTransition>();
                    transition.condition = "Hide";
                    transition.to = "Hide";
                });
            }
            Engine.AddComponents("GUI/Hints/ChainLinksHintCloud", typeof(HintCloud)); // where chain links come from
            // the hints of a battle or a map with no units chosen, of a hero hired already, of the tutorial's roll, of the arenas
            // closed, completed or offline, of the server's error and of the opponent awaited (its timer)
            foreach (string hint in new[] { "MapWithoutUnitsHint", "HeroHiredHint", "TutorialRollHint", "ClosedArenaHint", "CompletedArenaHint",
                "OfflineArenaHint", "ServerErrorHint", "WaitingOpponentHint" })
                Engine.AddComponents("GUI/Hints/" + hint + "Cloud", typeof(HintCloud));
            Engine.AddComponents("GUI/Hints/WaitingOpponentHintCloud", typeof(WaitingOpponentHint));
            Engine.AddComponents("GUI/Hints/ItemHeroLevelHintCloud", typeof(HintCloud), typeof(HintItemHero)); // an item above the hero's level
            Engine.AddComponents("GUI/Hints/RateUsHintCloud", typeof(HintCloud), typeof(RateUsHint)); // the rate-us hint, every third start
            Engine.AddComponents("GUI/Hints/UpdateVersionHintCloud", typeof(HintCloud), typeof(HintUpdateVersion)); // an old app's way to the store
            Engine.AddBuilder("GUI/Hints/UpdateVersionHintCloud", root => root.GetComponent<HintCloud>().canHideByClick = false);
        }

        // The info panels that the screens show over themselves (GUI/InfoPanels): each an info panel, closed by a tap outside its
        // box or by the pointer's release, with the parts its class uses.
        static void InfoPanels()
        {
            foreach (string panel in new[] { "TowerUpgradePanel", "TowerInfoPanel", "UnitInfoPanel", "HeroInfoPanel", "HeroCooldownPanel", "ItemInfoPanel",
                "ItemsComparePanel", "ChestInfoPanel", "ShipInfoPanel", "SeaUnitInfoPanel", "SeaBoostPanel", "CancelHeroWarningInfo", "BuildingPanel",
                "BuildingRebuildTimeInfo", "DescriptionPanel", "BannerRewardsPanel" })
                Engine.AddComponents("GUI/InfoPanels/" + panel, typeof(InfoPanel), typeof(BoxCollider2D));
            // a unit's, a hero's, a ship's and a sea unit's five stars of attack speed and of range, and their abilities' icons
            foreach (Type panel in new[] { typeof(UnitInfoPanel), typeof(HeroInfoPanel), typeof(ShipInfoPanel), typeof(SeaUnitInfoPanel) })
                Engine.AddBuilder("GUI/InfoPanels/" + panel.Name, root =>
                {
                    foreach (string stars in new[] { "attackSpeedStars", "rangeStars" })
                        Wire(root.GetComponent(panel), stars, Enumerable.Range(1, 5).Select(i => Part(panel.Name + "/" + stars + i, root.transform)).ToArray());
                });
            foreach (string icon in new[] { "UnitInfoPanel/abilityIconObject", "HeroInfoPanel/abilityIconPrefab", "SeaUnitInfoPanel/abilityIconObject" })
                Engine.AddComponents(icon, typeof(UnityEngine.UI.Image));
            // the ship's two ability slots, each with its icon
            Engine.AddBuilder("GUI/InfoPanels/ShipInfoPanel", root =>
            {
                ShipInfoPanel panel = root.GetComponent<ShipInfoPanel>();
                panel.abilities = Enumerable.Range(1, 2).Select(i => Part("ShipInfoPanel/ability" + i, root.transform)).ToArray();
                panel.abilityIcons = panel.abilities.Select(ability => Part("ShipInfoPanel/abilityIcon", ability.transform).AddComponent<UnityEngine.UI.Image>()).ToArray();
            });
            // a chest's three reward items, each with its icon and label, and the icons of the units' races (neutral, the three races, others)
            Engine.AddBuilder("GUI/InfoPanels/ChestInfoPanel", root =>
            {
                ChestInfoPanel panel = root.GetComponent<ChestInfoPanel>();
                panel.items = Enumerable.Range(1, 3).Select(i => Part("ChestInfoPanel/item" + i, root.transform)).ToArray();
                panel.icons = panel.items.Select(item => Part("ChestInfoPanel/icon", item.transform).AddComponent<UnityEngine.UI.Image>()).ToArray();
                panel.labels = panel.items.Select(item => Part("ChestInfoPanel/label", item.transform).AddComponent<UnityEngine.UI.Text>()).ToArray();
                panel.iconSprites = Enumerable.Range(0, 5).Select(i => Resources.Load<Sprite>("GUI/InfoPanels/ChestInfoPanel/race" + i)).ToArray();
            });
            TowerUpgrade("GUI/InfoPanels/TowerUpgradePanel");
            Engine.AddComponents("TowerUpgradePanel/buyButton", typeof(UnityEngine.UI.Button)); // its buy button, here and in the Wall's window
            // a hero's cooldown and a building's rebuilding: their speed-up buttons show as images
            Engine.AddComponents("HeroCooldownPanel/speedUpButton", typeof(UnityEngine.UI.Image));
            Engine.AddComponents("BuildingRebuildTimeInfo/speedUpButton", typeof(UnityEngine.UI.Image));
            // the panels whose class is named otherwise: a ruined building's (its buy button rebuilds it, the Inspector's call), its
            // rebuilding's, a sea boost's (its buy button buys the boost)
            Engine.AddComponents("GUI/InfoPanels/BuildingPanel", typeof(BuildingInfoPanel));
            Engine.AddComponents("BuildingPanel/buyButton", typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("GUI/InfoPanels/BuildingPanel", root =>
            {
                BuildingInfoPanel panel = root.GetComponent<BuildingInfoPanel>();
                Sells(panel.buyButton);
                Engine.AddPersistentListener(panel.buyButton.onBuySuccess, new UnityEngine.Events.UnityAction(panel.OnRebuildBuilding));
            });
            Engine.AddComponents("GUI/InfoPanels/BuildingRebuildTimeInfo", typeof(RebuildInfoPanel));
            Engine.AddComponents("GUI/InfoPanels/SeaBoostPanel", typeof(SeaBoostInfoPanel));
            Engine.AddComponents("SeaBoostPanel/buyButton", typeof(BuyButton), typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("GUI/InfoPanels/SeaBoostPanel", root =>
            {
                BuyButton buy = Part("SeaBoostPanel/buyButton", root.transform).GetComponent<BuyButton>();
                Sells(buy);
                Engine.AddPersistentListener(buy.onBuySuccess, new UnityEngine.Events.UnityAction(root.GetComponent<SeaBoostInfoPanel>().OnBuyPressed));
            });
            // the banner's rewards: its reward item (the first; more are copied from it)
            Engine.AddComponents("BannerRewardsPanel/rewardItemObject", typeof(PuzzleRewardsItem));
        }

        // The tower's upgrade (a TowerUpgradePanel at that path): its data source, and its controller selling the tower's next
        // level through its buy button.
        static void TowerUpgrade(string path)
        {
            Engine.AddComponents(path, typeof(TowerUpgradeDataSource), typeof(UpgradeController));
            Engine.AddBuilder(path, root =>
            {
                Sells(root.transform.Find("buyButton").GetComponent<BuyButton>());
                LastLevel(root.GetComponent<UpgradeController>());
            });
        }

        // The developer console over every screen (on the app): its activator's secret corner taps show its window, whose
        // level list (a level's item, the first a copy of) starts a level's battle; its button keeps the chip settings.
        static void DeveloperConsole()
        {
            Engine.AddBuilder("App", root =>
            {
                DeveloperButtonActivator activator = Part("App/DeveloperButtonActivator", root.transform).GetComponent<DeveloperButtonActivator>();
                UnityEngine.Object.DestroyImmediate(activator.objectToActivate, true);
                DeveloperWindow window = Part("App/DeveloperWindow", root.transform).GetComponent<DeveloperWindow>();
                window.gameObject.SetActive(false);
                activator.objectToActivate = window.gameObject;
                DeveloperMenuPanel levels = Part("App/DeveloperWindow/DeveloperMenuPanel", window.transform).GetComponent<DeveloperMenuPanel>();
                UnityEngine.Object.DestroyImmediate(levels.transform.Find("_main").gameObject, true); // the blanks of the references set here
                Wire(levels, "_main", window);
                DevLevelItem item = Part("App/DeveloperWindow/DeveloperMenuPanel/DevLevelItem", levels.content).GetComponent<DevLevelItem>();
                UnityEngine.Object.DestroyImmediate(item.transform.Find("_developermenu").gameObject, true);
                Wire(item, "_developermenu", levels);
                // the button that reads the console's chip settings back at the start
                DeveloperButton button = Part("App/DeveloperButton", root.transform).GetComponent<DeveloperButton>();
                UnityEngine.Object.DestroyImmediate(button.developerWindow, true);
                button.developerWindow = window.gameObject;
            });
        }

        // The windows of the City's buildings at work: the tavern's training, the unit's upgrade, the forge, the shipyard, the settings.
        static void CityBuildingWindows()
        {
            // the tavern's widgets: a buy widget's buy-all button shows as an image
            Engine.AddComponents("BuyUnitWidget/BuyAllButton", typeof(UnityEngine.UI.Image));
            // the unit's upgrade: its controller, which sells the data source's level for its price through the window's buy button
            // (one product, the level's)
            Engine.AddBuilder("UpgradeWindowContent", root =>
            {
                BuyButton buy = root.transform.Find("buyButton").GetComponent<BuyButton>();
                Sells(buy);
                UpgradeController controller = root.AddComponent<UpgradeController>();
                Wire(controller, "buyButton", buy);
                LastLevel(controller);
            });

            // the Wall's window: a roll window (its rolls open it; its close button, the Inspector's call, rolls them in and pops
            // it) with the tower's upgrade in its content
            Engine.AddComponents("gui/Windows/WallWindow", typeof(HeroesWindow));
            foreach (string roll in new[] { "leftRoll", "rightRoll" }) Engine.AddComponents("WallWindow/" + roll, typeof(Animator));
            Engine.AddComponents("WallWindow/closeButton", typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("gui/Windows/WallWindow", root =>
            {
                HeroesWindow window = root.GetComponent<HeroesWindow>();
                Part("WallWindow/content/TowerUpgradePanel", window.content);
                Engine.AddPersistentListener(window.closeButton.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction<WindowRollCloseButton>(window.OnCloseButtonPress));
            });
            TowerUpgrade("WallWindow/content/TowerUpgradePanel");

            // the settings: its switchers (music, effects, the language); the language's panel (an info panel) has a page for
            // each four of the data's languages (`al`), copied from its item
            Engine.AddComponents("SettingsWindow", typeof(SettingsSwitcher));
            Engine.AddComponents("GUI/InfoPanels/LanguageSelectionPanel", typeof(InfoPanel), typeof(ScrollWindowPageHandler));
            Engine.AddComponents("LanguageSelectionPanel/itemPrefab", typeof(SettingsLanguageItem));
            Arrows("LanguageSelectionPanel");

            // the forge: the forging tab's scroll and item images
            foreach (string image in new[] { "scrollImage", "iconImage" })
                Engine.AddComponents("ForgeWindowContent/forgingTabLeft/" + image, typeof(UnityEngine.UI.Image));
            Engine.AddComponents("ForgeWindowContent/itemsList/itemObject/icon", typeof(UnityEngine.UI.Image)); // the items list's item icon
            // the enhance tab: its controller sells the selected item's next level (its data source) through its buy button
            Engine.AddComponents("ForgeWindowContent/enhanceTab/ForgeEnhanceTab", typeof(ItemUpgradeDataSource), typeof(UpgradeController));
            Engine.AddComponents("ForgeEnhanceTab/buyButton", typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("ForgeWindowContent/enhanceTab/ForgeEnhanceTab", root =>
            {
                Sells(root.transform.Find("buyButton").GetComponent<BuyButton>());
                LastLevel(root.GetComponent<UpgradeController>());
            });
            // the refinement tab's item images and its parameters' backs
            foreach (string image in new[] { "icon", "iconImage", "beforeParamObject/back", "afterParamObject/back" })
                Engine.AddComponents("ForgeRefinementTab/" + image, typeof(UnityEngine.UI.Image));

            // the shipyard: its ship, put together from the parts of the selected abilities' levels (the parts' prefabs by level in
            // config/units: a body with the ballista's place, a ballista with the eyepiece's and the tail's), its tickets, and an
            // item for each of the ship's abilities, whose controller sells the ability's next level (the docks, `dc`) through its
            // buy button (the window by its path: the City's building is named like it)
            Engine.AddComponents("gui/Windows/ShipYard", typeof(ShipYardShip), typeof(ShipYardTicketsIndicator));
            Engine.AddComponents("GUI/Windows/ShipYard/Body", typeof(ShipYardShipPivots));
            Engine.AddComponents("GUI/Windows/ShipYard/Ballista", typeof(ShipYardBalistaPivots));
            var abilities = new[] { ("BodyItem", ShipAbilityType.Ship), ("BallistaItem", ShipAbilityType.Balista), ("EyepieceItem", ShipAbilityType.Eyepiece), ("TailItem", ShipAbilityType.Tail) };
            foreach (var (item, _) in abilities)
            {
                Engine.AddComponents("ShipYard/" + item, typeof(ShipYardAbilityItem), typeof(ShipUpgradeDataSource), typeof(UpgradeController));
                Engine.AddComponents(item + "/buyButton", typeof(UnityEngine.UI.Button));
            }
            Engine.AddBuilder("gui/Windows/ShipYard", root =>
            {
                ShipYardShip ship = root.GetComponent<ShipYardShip>();
                (ship.bodyType, ship.ballistaType, ship.eyepieceType, ship.tailType) = (ObjectType.shipBody, ObjectType.shipBallista, ObjectType.shipEyepiece, ObjectType.shipTail);
                for (int i = 0; i < abilities.Length; i++)
                {
                    ShipYardAbilityItem item = Part("ShipYard/" + abilities[i].Item1, root.transform).GetComponent<ShipYardAbilityItem>();
                    item.type = abilities[i].Item2;
                    item.hideIndex = i;
                    Sells(item.transform.Find("buyButton").GetComponent<BuyButton>());
                    LastLevel(item.GetComponent<UpgradeController>());
                }
            });
        }

        // The chests', the achievements' and the daily rewards' windows.
        static void ChestsAndAchievementsWindows()
        {
            // the chests: the race chest's item (the first; more are copied from it) with its take button and its chest's
            // animation (one for each item, an animator that opens it)
            Engine.AddComponents("ChestsWindowContent/raceChestItem", typeof(ChestsWindowItem));
            Engine.AddComponents("ChestsWindowContent/raceChestItem/takeButton", typeof(UnityEngine.UI.Button));
            Engine.AddComponents("ChestsWindowContent/raceChestItem/speedButton", typeof(UnityEngine.UI.Button));
            Engine.AddComponents("ChestsWindowContent/raceChestItem/infoPanelButton", typeof(ChestListItem), typeof(CanvasRenderer)); // held, its chest's info panel
            Engine.AddBuilder("ChestsWindowContent", root =>
            {
                ChestsWindowContent content = root.GetComponent<ChestsWindowContent>();
                ChestsWindowItem item = content.raceChestItem.GetComponent<ChestsWindowItem>();
                Engine.AddPersistentListener(item.takeButton.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(item.OnTakeButtonClick));
                content.chestAnimations = Enumerable.Range(1, 2).Select(i => Part("ChestsWindowContent/chest" + i, root.transform)).ToArray();
                foreach (GameObject chest in content.chestAnimations) new GameObject("chest", typeof(Animator)).transform.SetParent(chest.transform, false);
            });
            // the opened chest's window: its reward's item (the first; more are copied from it), its lamp timer and its full
            // screen button that close it
            Engine.AddComponents("OpenChestWindow/itemObject", typeof(OpenChestWindowItem));
            Engine.AddBuilder("GUI/Windows/OpenChestWindow", root =>
            {
                OpenChestWindow window = root.GetComponent<OpenChestWindow>();
                window.lampButton.place = LampButtonPlace.Chest;
                window.lampButton.lamps = new[] { new GameObject("lamp") };
                Engine.AddPersistentListener(window.fullScreenButton.onClick, new UnityEngine.Events.UnityAction(window.OnButtonClick));
            });

            // the achievements' receive buttons take the puzzle's and the banner's rewards; the effects of a reward taken
            Engine.AddBuilder("AchieveWindowContent", root =>
            {
                AchieveWindowContent content = root.GetComponent<AchieveWindowContent>();
                Engine.AddPersistentListener(content.puzzleRewards.receiveProgressButton.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(content.puzzleRewards.OnReceiveButtonClick));
                foreach (AchieveBannerReward reward in new[] { content.bannerReward1, content.bannerReward2 })
                    Engine.AddPersistentListener(reward.receiveProgressButton.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(reward.OnReceiveButtonClick));
            });
            Engine.AddComponents("AchieveWindowContent", typeof(BuyItemWindowAnimator));
            Engine.AddComponents("AchieveWindowContent/buyEffect", typeof(ParticleSystem));
            Engine.AddComponents("AchieveWindowContent/buttonAnimator", typeof(Animator));

            // the daily rewards: the City's button, which shows the day's reward in its panel (an info panel) with a take button
            Engine.AddBuilder("City", root => Part("City/DailyRewardsButton", root.transform));
            Engine.AddComponents("GUI/InfoPanels/DailyRewardsPanel", typeof(InfoPanel), typeof(BoxCollider2D));
            Engine.AddComponents("DailyRewardsPanel/takeButton", typeof(UnityEngine.UI.Button));
            Engine.AddBuilder("GUI/InfoPanels/DailyRewardsPanel", root =>
            {
                DailyRewardsPanel panel = root.GetComponent<DailyRewardsPanel>();
                Engine.AddPersistentListener(panel.takeButton.GetComponent<UnityEngine.UI.Button>().onClick, new UnityEngine.Events.UnityAction(panel.OnTakeButtonClick));
            });
        }

        // The arrows of a scroll window's content (or of a list in it) show with their image and animator.
        static void Arrows(params string[] owners)
        {
            foreach (string owner in owners)
                foreach (string arrow in new[] { "leftOrUpArrow", "rightOrDownArrow" })
                    Engine.AddComponents(owner + "/" + arrow, typeof(UnityEngine.UI.Image), typeof(Animator));
        }

        // A navigation's buttons, indexed from 0, each in its container.
        static void Navigation(string content, ScrollWindowNavigation navigation, int count)
        {
            navigation.buttonContainers = Enumerable.Range(0, count).Select(i => Part(content + "/navigation/button" + i, navigation.transform)).ToArray();
            navigation.buttons = navigation.buttonContainers.Select((container, i) =>
            {
                NavigationButton button = Part(content + "/navigation/button" + i + "/NavigationButton", container.transform).GetComponent<NavigationButton>();
                button.index = i;
                return button;
            }).ToArray();
        }

        // A map's building: its class's part of the map, its button, and the road to it, drawn as it opens.
        static void MapBuildingPart(string map, Type building)
        {
            Engine.AddComponents(map + "/" + building.Name, typeof(MapBuilding), typeof(UnityEngine.EventSystems.EventTrigger));
            Engine.AddComponents(building.Name + "/road", typeof(SkinnedMeshRenderer));
        }

        // The buildings of a map: a blank object each, named after its class, with its id.
        static void Buildings(BaseMap map, (Type type, int id)[] buildings)
        {
            map.buildings = buildings.Select(b =>
            {
                BaseBuilding building = Part(map.name + "/" + b.type.Name, map.transform).GetComponent<BaseBuilding>();
                building.id = b.id;
                return building;
            }).ToArray();
        }

        // A blank object of the prefab being built, placed under it.
        static GameObject Part(string path, Transform parent)
        {
            GameObject part = Resources.Load<GameObject>(path);
            part.transform.SetParent(parent, false);
            return part;
        }

        // A buy button's product (the one its owner sets, or the one given), shown with its price's icon.
        static void Sells(BuyButton buy, string productId = null)
        {
            Wire(buy, "products", new[] { new ProductDesc { productId = productId, showResourceIcon = true } });
        }

        // An upgrade controller's text at the last level (the Inspector's string key).
        static void LastLevel(UpgradeController controller)
        {
            Wire(controller, "maxUpgradeStringKey", "MaxLevelUpgrade");
        }

        // An Inspector reference: a serialized field set on the component or one of its base classes.
        static void Wire(object component, string field, object value)
        {
            for (Type t = component.GetType(); t != null; t = t.BaseType)
                if (t.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly) is System.Reflection.FieldInfo f) { f.SetValue(component, value); return; }
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count && !Engine.QuitRequested; i++) Engine.RunFrame();
        }

        static GameObject pressed; // the UI element of the press held

        // A UI event as a button wired in the Inspector sends it; `<object> tap`: a tap on it.
        // `pointer press|move|release X Y`: the mouse at a screen point, its button down until released.
        public static void Send(string line)
        {
            string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2) return;
            if (parts[0] == "pointer" && parts.Length == 3)
            {
                string[] xy = parts[2].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Engine.SetPointer(new Vector3(float.Parse(xy[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xy[1], System.Globalization.CultureInfo.InvariantCulture)), parts[1] != "release");
                if (parts[1] == "release" && pressed != null) // the release ends the press held on a UI element, as the event system tells it
                {
                    foreach (var h in pressed.GetComponents<UnityEngine.EventSystems.IPointerUpHandler>()) h.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
                    pressed = null;
                }
                return;
            }
            GameObject target = GameObject.Find(parts[0]);
            if (target == null) { Debug.LogError("UI event: no object " + parts[0]); return; }
            if (parts[1] == "press") // a press held on a UI element (released by a later pointer line)
            {
                pressed = target;
                foreach (var h in target.GetComponents<UnityEngine.EventSystems.IPointerDownHandler>()) h.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null));
            }
            else if (parts[1] == "tap") // a tap on a UI element, as the event system sends it to the element's handlers
            {
                var tap = new UnityEngine.EventSystems.PointerEventData(null);
                foreach (var h in target.GetComponents<UnityEngine.EventSystems.IPointerDownHandler>()) h.OnPointerDown(tap);
                foreach (var h in target.GetComponents<UnityEngine.EventSystems.IPointerUpHandler>()) h.OnPointerUp(tap);
                foreach (var h in target.GetComponents<UnityEngine.EventSystems.IPointerClickHandler>()) h.OnPointerClick(tap);
                foreach (string message in new[] { "OnMouseDown", "OnMouseUp" }) target.SendMessage(message, SendMessageOptions.DontRequireReceiver); // and to a collider's
                if (target.GetComponent<Collider2D>() != null && Camera.main != null) // and the mouse pressed on a 2D collider's point for a frame
                {
                    Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
                    Engine.SetPointer(point, true);
                    RunFrames(1);
                    Engine.SetPointer(point, false);
                }
            }
            else if (parts.Length > 2) target.SendMessage(parts[1], parts[2]); else target.SendMessage(parts[1]);
        }

        // The screen is ready for the player: no scene or window transition under way (a scroll window's mask hides it while
        // it rolls open or closed).
        public static bool Settled
        {
            get
            {
                return App.instance != null && App.instance.windowManager != null && App.instance.windowManager.canPushScene
                    && !(ScrollWindow.instance != null && ScrollWindow.instance.hideMask.activeSelf);
            }
        }

        // The project's folder: the one holding Assembly-CSharp.csproj, above this program.
        static string ProjectFolder()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Assembly-CSharp.csproj"))) return d.FullName;
            throw new DirectoryNotFoundException("Assembly-CSharp.csproj not found above " + AppContext.BaseDirectory);
        }
    }

    // An animator controller's transition: the state `to` played once the state `from` has finished, or, given a
    // condition, as the bool or trigger parameter of that name turns on (a trigger is used up).
    public class AnimatorTransition : MonoBehaviour
    {
        public string from, to, condition;
        bool wasOn;
        void Update()
        {
            Animator animator = GetComponent<Animator>();
            if (!string.IsNullOrEmpty(condition))
            {
                bool on = animator.GetBool(condition);
                if (on && !wasOn) animator.Play(to);
                wasOn = on;
                if (on && animator.parameters.Any(p => p.name == condition && p.type == AnimatorControllerParameterType.Trigger)) { animator.ResetTrigger(condition); wasOn = false; }
                return;
            }
            AnimatorStateInfo state = animator.GetCurrentAnimatorStateInfo(0);
            if (state.IsName(from) && state.normalizedTime >= 1f) animator.Play(to);
        }
    }

    // The ballista's animator controller: the shot state played at each Run trigger.
    public class BalistaAnimatorController : MonoBehaviour
    {
        Animator animator;
        void Awake() { animator = GetComponent<Animator>(); }
        void Update()
        {
            if (!animator.GetBool("Run")) return;
            animator.ResetTrigger("Run");
            animator.Play("BalistaShot");
        }
    }

    // A unit's animator controller: its parameters, the attack state played when Attack turns on and at each AttackTrigger,
    // and the death state at the Death trigger (at its end the unit goes). As Unity's animation update, it changes states
    // (an attack state's end strikes) after the frame's coroutines: no bot's delayed move runs between a strike that
    // ends the game and the game's end.
    public class UnitAnimatorController : MonoBehaviour
    {
        Animator animator;
        bool attacking;
        void Awake() { animator = GetComponent<Animator>(); animator.SetBool("Attack", false); animator.ResetTrigger("AttackTrigger"); animator.ResetTrigger("Death"); animator.SetFloat("Speed", 0); }
        void LateUpdate()
        {
            if (animator.GetBool("Death")) { animator.ResetTrigger("Death"); animator.Play("death"); return; }
            if (!animator.GetBool("Attack")) { attacking = false; return; }
            if (attacking && !animator.GetBool("AttackTrigger")) return;
            attacking = true;
            animator.ResetTrigger("AttackTrigger");
            animator.Play("attack");
        }
    }
}

/*
 * Runs one match of the chip-matching battle. It builds the players and battle field from the
 * current game session, fills and animates a MAP_WIDTH by MAP_HEIGHT grid of chips, and relays the
 * session's server packets (summons, abilities, turn events, reshuffles, game end) to units, races
 * and effects. Awake and Start set things up, and gameReady then waits for the start packet that
 * processStartGame handles. Turns alternate through processTurnEvents, finishCurrentTurn and
 * SwitchPlayers, with _isTurnProcessing as the flag between them. A race's OnLose event settles
 * rewards and level progress and opens the result window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using taltalia.network;
using taltalia.network.data;
using taltalia.model;
using taltalia.enums;
using System.Text;
using taltalia.field.events;
using taltalia.abilities.events;
using taltalia.field;

public class Game : MonoBehaviour, IFieldView
{
    /// <summary>
    /// Timing constants, in seconds, for chip and effect animations. BONUS_BLOW_DELAY is also the
    /// step between chained bonus blows and the upper bound of the random per-chip delays used when
    /// reshuffling.
    /// </summary>
    public const float BONUS_BLOW_DURATION = 1.0f;
    public const float BONUS_BLOW_DELAY = 0.2f;
    public const float NORMAL_BLOW_DURATION = 0.35f;
    public const float FALL_DURATION = 0.75f;
    public const float RESHUFFLE_DURATION = 2.4f;

    public const float USED_CELLS_DURATION_KOEF = 0.11f;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before the scene's Game wakes and after
    /// it is destroyed.
    /// </summary>
    public static Game instance;

    public static int bonusCount1 = 3;
    public static int bonusCount2 = 4;
    public static int bonusCount3 = 5;


    public GameMode gameMode;
    private bool _isArena;

    public bool isGameStarted
    {
        get;
        private set;
    }

    /// <summary>
    /// Grid size in cells, and cell size in world units. Start derives mapOrigin from these four
    /// values, so they must be final by then.
    /// </summary>
    public int MAP_WIDTH = 6;
    public int MAP_HEIGHT = 6;

    public float CELL_WIDTH = 1.76f;
    public float CELL_HEIGHT = 1.76f;

    [SerializeField]
    private Collider fieldCollider;

    [SerializeField]
    private MatchLine matchLine;

    public Camera gameCamera;
    public Camera effectsCamera;

    public Transform fieldTransform;
    public Transform playersTransform;

    public BattleField battleField;
    public ShipBattleField shipBattleField;

    public Transform uiTransform;

    [HideInInspector]
    public ChipsCache chipsCache;

    [HideInInspector]
    public EffectsManager effectsManager;

    [HideInInspector]
    public ChipsMap map;

    [HideInInspector]
    public Matcher matcher;

    [HideInInspector]
    public Player[] players;

    private Dictionary<ResourceKind, int> dynamicResources = new Dictionary<ResourceKind, int>();
    private GameObject piecesContainer;

    private Race _myRace;


    /// <summary>
    /// Setting either trap flag also resets its move countdown to 3, even when the flag is set to
    /// false. Writing the public backing field directly skips that reset.
    /// </summary>
    public bool isPlayerCreateTrap
    {
        get
        {
            return _isPlayerCreateTrap;
        }
        set
        {
            _countMovesToResetPlayerTrap = 3;
            _isPlayerCreateTrap = value;
        }
    }
    public bool _isPlayerCreateTrap = false;

    private Vector3[][] _reshuffleOffsets;

    public bool isEnemyCreateTrap
    {
        get
        {
            return _isEnemyCreateTrap;
        }
        set
        {
            _countMovesToResetEnemyTrap = 3;
            _isEnemyCreateTrap = value;
        }
    }
    private bool _isEnemyCreateTrap = false;

    public List<Chip> enemyTrapList = new List<Chip>();
    public List<Chip> playerTrapList = new List<Chip>();

    private int _countMovesToResetEnemyTrap = 0;
    private int _countMovesToResetPlayerTrap = 0;

    /// <summary>
    /// Searches the battle field's effect managers on every access and returns the first
    /// MapEffectsManager, or null if there is none. Callers use the result without a null check, so
    /// a race battle field is expected to hold one.
    /// </summary>
    public MapEffectsManager _mapEffectManager
    {
        get
        {
            foreach (BaseEffectManager manager in battleField.EffectsManagers)
            {
                if (manager is MapEffectsManager)
                {
                    return manager as MapEffectsManager;
                }
            }
            return null;
        }
    }

    private Player _currentPlayer;
    public Player currentPlayer
    {
        get
        {
            return _currentPlayer;
        }
    }

    [HideInInspector]
    public float moveDuration
    {
        get
        {
            return _moveDuration;
        }
    }

    /// <summary>
    /// Time spent in the current move, capped at the move's duration. For example, with a 30-second
    /// turn that started 12 s ago this gives 12, and after 40 s it gives 30. currentTime is
    /// refreshed only in Update, so the value can lag by up to one frame.
    /// </summary>
    public float moveTime
    {
        get
        {
            float _moveTime = Mathf.Min(currentTime - startTime, _moveDuration);
            return _moveTime;
        }
    }

    float _moveDuration;

    bool canDrag = true;

    int cloudMatches = 0;

    float destScale = 1f;
    Vector3 destPos = Vector3.zero;

    Vector3 mapOrigin;

    [HideInInspector]
    public bool finished = false;

    bool isMatching = false;


    float startTime;

    float currentTime;
    bool isLightningVertical = false;


    [HideInInspector]
    public int doubloons = 0;

    private int lastDoubloonsCount = 0;


    bool scaling = false;
    Vector2 scalePos1;
    Vector2 scalePos2;

    Vector3 dragPos;

    private List<Chip> matchedBonusChips = new List<Chip>();
    private GameSession _gameSession = null;

    /// <summary>
    /// Wires this view into the session and builds the players before Start runs, because Start and
    /// fillInitialChipCounts read players. In race mode the two players follow the order of the
    /// session's armies, and a player is human when the army's OwnerID equals this client's id.
    /// </summary>
    private void Awake()
    {
        instance = this;

        loadReshuffleConfiguration();

        _gameSession = SessionManager.instance.currentSession;
        if(_gameSession == null)
        {
            Debug.LogError("NO SESSION");
        }

        _gameSession.setView(this);
        _isArena = _gameSession.isArena;

        _myId = _gameSession.myId;

        SharedArmy[] armies = _gameSession.getPlayers();

        // True when every flag set in gameMode is also in RaceGame, which includes the case where
        // gameMode has no flags at all.
        if ((gameMode & GameMode.RaceGame) == gameMode)
        {
            players = new Player[2];
            for (int index = 0; index < 2; ++index)
            {
                SharedArmy army = armies[index];
                bool isHuman = army.OwnerID == _myId;
                string playerResource = isHuman ? "Game/HumanPlayer" : "Game/AIPlayer";

                GameObject playerObject = GameObject.Instantiate(Resources.Load<GameObject>(playerResource));
                playerObject.name = "Player" + (index + 1);
                playerObject.transform.SetParent(playersTransform, false);

                Player p = playerObject.GetComponent<Player>();
                p.init(isHuman, this, army.OwnerID,_isArena); 
                players[index] = p;
            }
            // battleField must be initialised before this loop, since the loop reads its races.
            // Races pair with players by index.
            battleField.init(_gameSession.getGameAwaitData(), _myId, _isArena);
            for (int raceIndex = 0; raceIndex < 2; raceIndex++)
            {
                players[raceIndex].race = battleField.races[raceIndex];
            }

            players[0].enemy = players[1];
            players[1].enemy = players[0];
           
            _myRace = battleField.races[0].getUserId() == _myId ? battleField.races[0] : battleField.races[1];
        }
        // Ship mode creates a single human player and leaves players[1] null.
        // fillInitialChipCounts skips null players for this reason.
        if (gameMode == GameMode.ShipGame)
        {
            players = new Player[2];
            
            GameObject playerObject = GameObject.Instantiate(Resources.Load<GameObject>("Game/HumanPlayerShip"));
            playerObject.name = "Player1";
            playerObject.transform.SetParent(playersTransform, false);

            HumanPlayer p = playerObject.GetComponent<HumanPlayer>();
            p.init(true, this, armies[0].OwnerID,_isArena);

            players[0] = p;
        }

        if ((gameMode & GameMode.RaceGame) == gameMode)
        {
            switch(Profile.instance.GameType)
            {
                case BattlefieldType.Pve:
                case BattlefieldType.Zombie:
					gameCamera.backgroundColor = new Color32(37, 47, 72, 255);
                    break;
                case BattlefieldType.Raid:
                    gameCamera.backgroundColor = new Color32(27, 26, 41, 255);
                    break;
                case BattlefieldType.Arena:
                    gameCamera.backgroundColor = new Color32(9, 23, 33, 255); 
                    break;
			}
        }
        else if (gameMode == GameMode.ShipGame)
        {
            gameCamera.backgroundColor = new Color32(38, 33, 49, 255);
        }

        doubloons = 0;
        // Stores the profile's doubloon total as a baseline, so that doubloons counts only what is
        // earned during this match.
        lastDoubloonsCount = Profile.instance.GetResource(ResourceKind.Doubloons); 

        Profile.instance.OnResourcesChange += OnProfileResourcesChange;
    }

    /// <summary>
    /// Order matters here. The cache, effects, matcher, map and mapOrigin must exist before
    /// fillFromStartGame, because spawnChip takes chips from the cache, stores them in the map and
    /// places them through GetScreenPos.
    /// </summary>
    void Start()
    {
        chipsCache = new ChipsCache(this);

        effectsManager = new EffectsManager(this);
        
        matcher = new Matcher(this);

        map = new ChipsMap(MAP_WIDTH, MAP_HEIGHT);

        // The centre of cell (0,0) in field space, which makes the grid centred on the origin. For
        // 6x6 cells of 1.76 this is x = -5.28 + 0.88 = -4.4 and y = 4.4.
        mapOrigin = new Vector3(-MAP_WIDTH * CELL_WIDTH / 2 + CELL_WIDTH / 2, MAP_HEIGHT * CELL_HEIGHT / 2 - CELL_HEIGHT / 2, 0);
        
        if (gameMode == GameMode.ShipGame)
        {
            shipBattleField.OnLose += OnShipLose;
        }
        if ((gameMode & GameMode.RaceGame) == gameMode)
        {
            foreach (Race race in battleField.races)
            {
                race.OnLose += OnRaceLose ;
            }
        }

        _moveDuration = Info.GetMoveDuration();

        fillFromStartGame();

        SoundManager.instance.setLocation(Locations.getLocationForGame(this));

        #region loading pieces movement

        piecesContainer = GameObject.Find("PiecesContainer");

        // When a loading-screen pieces container exists, gameReady runs only after its exit
        // animation completes. Otherwise it runs at once.
        if(piecesContainer != null)
        {
			piecesContainer.GetComponent<LoadingBattlePiecesMovement> ().Move (() => {
				gameReady ();
			});
			SoundManager.instance.playEffect (SoundID.loadingBattleCut);
        }
        else
        {
            gameReady();
        }

        #endregion
    }

    /// <summary>
    /// Tells the session this client is ready, then starts a one-second timer that shows the
    /// waiting hint if the start packet has not arrived by then.
    /// </summary>
    void gameReady()
    {
        _gameSession.readyForArenaGame();
        _waitingForStartGamePacket = StartCoroutine(waitForStartGame());

        isGameStarted = true;
    }

    /// <summary>
    /// Returns null when no player has that id. In ship mode it also compares against a null
    /// players[1], which never matches.
    /// </summary>
    public Player getPlayer(long OwnerID)
    {
        return Array.Find(players, (pl) => pl.userId == OwnerID);
    }

    /// <summary>
    /// Handles the server's start packet. The turn timer starts from now, and setupNextTurn picks
    /// the first active player from the session before that player starts moving.
    /// </summary>
    public void processStartGame(GameStartDataWrapper data)
    {
        if (battleField != null)
        {
            battleField.setStartData(data.gameStartData);
        }

        startTime = Time.time;

        setupNextTurn();

        currentPlayer.StartMove();

        hideStartGameHint();
    }

    Coroutine _waitingForStartGamePacket;
    bool _isWaitingHintDisplayed;


    IEnumerator waitForStartGame()
    {
        yield return new WaitForSeconds(1f);

        _isWaitingHintDisplayed = true;
        Hint.instance.Show("WaitingOpponentHint");
    }

    /// <summary>
    /// Stops the pending waiting-hint timer and hides the hint if it was shown. inEnd is true only
    /// from processEndGame, which keeps the episode-6 player position hint from appearing when the
    /// game ends.
    /// </summary>
    void hideStartGameHint(bool inEnd = false)
    {
        if (_waitingForStartGamePacket != null)
        {
            StopCoroutine(_waitingForStartGamePacket);
            _waitingForStartGamePacket = null;
        }

        if (_isWaitingHintDisplayed)
        {
            Hint.instance.Hide();
            _isWaitingHintDisplayed = false;
        }

        if(gameMode != GameMode.ShipGame && Profile.instance.Episode == 6 && !inEnd)
        {
            ShowPlayerPositionHint();
        }
    }

    private bool playerPositionShintShown = false;
    /// <summary>
    /// Shows the position hint at most once per Game instance. Its side is Left when the human is
    /// players[0] and Right otherwise.
    /// </summary>
    private void ShowPlayerPositionHint()
    {
        if (playerPositionShintShown)
        {
            return;
        }
        playerPositionShintShown = true;
        GameObject HintPrefab = GameObject.Instantiate(Resources.Load<GameObject>("GUI/Hints/PlayerPositionHint"));
        HintPrefab.transform.SetParent(Hint.instance.container,false);
        PlayerPositionHint HintComponent = HintPrefab.GetComponent<PlayerPositionHint>();
        if(players[0].isHuman)
        {
            HintComponent.SetSide(PlayerPositionHighlight.Side.Left);
        }
        else
        {
            HintComponent.SetSide(PlayerPositionHighlight.Side.Right);
        }
    }
    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Reads a JSON object whose keys must be "0", "1", ... up to Count-1, each mapped to an array
    /// of offsets. Keys are looked up by position, so a gap in the numbering throws
    /// KeyNotFoundException.
    /// </summary>
    private void loadReshuffleConfiguration()
    {
        string str = ResourceLoader.loadText("Config/reshuffle");
        Dictionary<string, Vector3[]> rawReshuffleConfiguration = Json.ToObject<Dictionary<string, Vector3[]>>(str);
        _reshuffleOffsets = new Vector3[rawReshuffleConfiguration.Count][];
        for (int i = 0; i < rawReshuffleConfiguration.Count; i++)
        {
            Vector3[] vectors = rawReshuffleConfiguration[i.ToString()];
            _reshuffleOffsets[i] = vectors;
        }
    }

    /// <summary>
    /// Ignores kind and delta and instead compares the profile's current doubloon total with the
    /// last one seen. For example, going from 100 to 130 adds 30 to doubloons; a spend from 130 to
    /// 110 subtracts 20.
    /// </summary>
    void OnProfileResourcesChange(Profile profile, ResourceKind kind, int delta)
    {
        int _doubloonsDelta = Profile.instance.GetResource(ResourceKind.Doubloons) - lastDoubloonsCount;
        doubloons += _doubloonsDelta;
        lastDoubloonsCount = Profile.instance.GetResource(ResourceKind.Doubloons);
    }

    /// <summary>
    /// Converts a field-space point to cell coordinates, relative to mapOrigin, and rounds to the
    /// nearest cell. With the 6x6 grid above, x = 0.88 gives (0.88 + 4.4) / 1.76 = 3. Mathf.Round
    /// sends exact halves to the even neighbour. No bounds check is done here.
    /// </summary>
    public Vector2 GetMapPos(Vector3 scrPos)
    {
        float x = Mathf.Round((scrPos.x - mapOrigin.x) / CELL_WIDTH);
        float y = Mathf.Round((mapOrigin.y - scrPos.y) / CELL_HEIGHT);

        return new Vector2(x, y);
    }

    /// <summary>
    /// Inverse of GetMapPos: cell column and row to the cell's centre in field space, with rows
    /// growing downward.
    /// </summary>
    public Vector3 GetScreenPos(Vector2 mapPos)
    {
        float x = mapOrigin.x + mapPos.x * CELL_WIDTH;
        float y = mapOrigin.y - mapPos.y * CELL_HEIGHT;

        return new Vector3(x, y, 0);
    }

    /// <summary>
    /// Same mapping as the Vector2 overload, except that 1 is subtracted from each CellIndex
    /// coordinate first.
    /// </summary>
    public Vector3 GetScreenPos(int cellIndex)
    {
        CellIndex cellIdx = new CellIndex(cellIndex);

        float x = mapOrigin.x + (cellIdx.x - 1) * CELL_WIDTH;
        float y = mapOrigin.y - (cellIdx.y - 1) * CELL_HEIGHT;

        return new Vector3(x, y, 0);
    }

    /// <summary>
    /// Offset from the top-left cell centre, with y pointing down. Unlike GetMapPos, it is neither
    /// divided by the cell size nor rounded.
    /// </summary>
    public Vector3 GetLocalPos(Vector3 scrPos)
    {
        float x = scrPos.x - mapOrigin.x;
        float y = mapOrigin.y - scrPos.y;

        return new Vector3(x, y, 0);
    }

    public Race GetRaceByOwnerID(long ownerID)
    {
        return Array.Find(battleField.races, (rc) => rc.getUserId() == ownerID);
    }
    
    /// <summary>
    /// Subscribed to every race's OnLose in Start. It marks the game finished, ends all moves and
    /// cancels any pending SwitchPlayers invoke. It then settles rewards and opens AwardsWindow for
    /// a win or SurrenderWindow for a loss. Level progress is skipped in arena games.
    /// </summary>
    void OnRaceLose(Race loseRace)
    {
        finished = true;

        bool isWinner = _myRace != loseRace;

        CancelInvoke("SwitchPlayers");

        foreach (Player player in players)
        {
            player.EndMove();
        }

        Reward reward = getReward(isWinner);

        if (!_isArena)
        {
            updateLevelStats(isWinner);
        }

        List<RewardInfo.RewardResource> rewardList = isWinner ? reward.win : reward.lose;

        // Social bonuses scale the chosen reward list in place before it is granted to the
        // profile, so the displayed counts include the bonus.
        AddSocialBonuses(rewardList);
        Profile.instance.AddRewards(rewardList);
        List<ResourceCount> resources = new List<ResourceCount>();
        foreach (RewardInfo.RewardResource it in rewardList)
        {
			Debug.LogFormat ("REWARD: {0}", it.resource.kind);
            resources.Add(it.resource);
        }

        if (isWinner)
        {
            Window window = App.instance.windowManager.PushWindow("AwardsWindow", WindowLayer.Top);
            window.Object.GetComponent<AwardsWindow>().setResourcesToDisplay(resources);
        }
        else
        {
            Window window = App.instance.windowManager.PushWindow("SurrenderWindow", WindowLayer.Top);
            window.Object.GetComponent<SurrenderWindow>().isLoss = _isSurrender ? true : false;
            window.Object.GetComponent<SurrenderWindow>().resources = resources;


        }
    }

    /// <summary>
    /// On a win, this completes the current level, unlocks units for PvE levels, unlocks the next
    /// level if it was locked, and counts a pet win achievement. On a loss it marks the level
    /// failed. Arena games return without changes.
    /// </summary>
    private void updateLevelStats( bool isWin)
    {
        if(Profile.instance.GameType == BattlefieldType.Arena)
        {
            return;
        }

        if (isWin)
        {
            Profile.instance.currentLevel.state = AdventureState.Completed;

            //unlock new unit
            if (Profile.instance.currentLevel.basedata is PvELevelInfo)
            {
                Profile.instance.UnlockUnitByLevel(Profile.instance.currentLevel as PveLevelProfile);
            }

            LevelProfile nextLevel = Profile.instance.GetNextLevel(Profile.instance.currentLevel.basedata.id);
            
            if (nextLevel.state == AdventureState.Locked)
            {
                nextLevel.state = AdventureState.Unlocked;
                if (Profile.instance.Episode <= 5)
                {
                    Profile.instance.Episode = Profile.instance.actualEpisode;
                }
            }

          
            if (_myRace.HasPet)
            {
                Profile.instance.achievesManager.AddProgressByTargetId(AchieveType.WinWithPets, _myRace.currentPet.Id, 1);
            }
        }
        else
        {
            Profile.instance.currentLevel.levelFailed();
        }       
    }

    /// <summary>
    /// Uses the reward precomputed on the profile if there is one, clearing it so it is used only
    /// once, and otherwise calculates one from the level's win and lose data. Chests collected
    /// during the match (dynamicResources) are added, and on a loss any Rating entries are negated
    /// so rating decreases.
    /// </summary>
    private Reward getReward(bool isWinner)
    {
        Reward reward = Profile.instance.currentLevelReward;
        if(reward == null)
        {
            LevelInfo levelInfo = Profile.instance.currentLevel.basedata;
            UnityEngine.Debug.Log("CURRENT LEVEL: " + levelInfo.id);
            reward = RewardCalculator.calculateReward(levelInfo.winReward, levelInfo.loseReward);
        }
        else
        {
            Profile.instance.currentLevelReward = null;
        }
       
        if( dynamicResources.Count > 0 )
        {
            foreach(KeyValuePair<ResourceKind,int> it in dynamicResources)
            {
                RewardCalculator.addResourceToReward(ref reward, isWinner, 100, it.Key, it.Value);
            }
        }

        if (!isWinner)
        {
            foreach (RewardInfo.RewardResource it in reward.lose)
            {
                if (it.resource.kind == ResourceKind.Rating)
                {
                    it.resource.count *= -1;
                }
            }
        }

        return reward;
    }

    /// <summary>
    /// Each resource whose kind number equals a bonus's EffectType is scaled by (100 + Percents)
    /// percent and truncated to an int. For example, 55 with a 10 percent bonus gives 60.5, stored
    /// as 60. Several matching bonuses compound one after another.
    /// </summary>
    private void AddSocialBonuses(List<RewardInfo.RewardResource> resources)
    {
        List<SocialBonus> bonuses = Profile.instance.socialProfile.SharedBonuses.Bonuses;
        for (int i = 0; i < resources.Count; i++) {
            foreach (SocialBonus bonus in bonuses) {
                int rk = (int)(resources[i].resource.kind);
                if (rk == bonus.EffectType) {
                    Debug.Log("FOUND NEEDED BONUS FOR RESOURce   " + resources [i].resource.kind + "   BONUS VALUE IS  " + bonus.Percents
                        + " BEFORE BONUS WAS  " + resources [i].resource.count);
                    resources [i].resource.count = (int)(resources [i].resource.count / 100.0f * (100.0f + (float)bonus.Percents));
                    Debug.Log("AFTER BONUS IS   " + resources[i].resource.count);
                }
            }
        }
    }

    void OnShipLose()
    {
        finished = true;

        Window window = App.instance.windowManager.PushWindow("SeaEndWindow", WindowLayer.Top);
    }

    /// <summary>
    /// Raycasts the mouse position against the field collider, up to 100 units away, and converts
    /// the hit point, taken relative to the collider, into cell coordinates. Returns (-1,-1) on a
    /// miss or when the cell lies outside the grid.
    /// </summary>
    public Vector2 getTouchedChipPosition()
    {
        Ray ray = gameCamera.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        bool touched = fieldCollider.Raycast(ray, out hit, 100);
        if (touched)
        {
            Vector3 point = hit.point;
            point -= fieldCollider.transform.position;
            Vector2 mapPos = GetMapPos(point);

            int x = (int)mapPos.x;
            int y = (int)mapPos.y;

            if (x >= 0 && x < MAP_WIDTH && y >= 0 && y < MAP_HEIGHT)
            {
                return new Vector2(x, y);
            }
        }
        return new Vector2(-1, -1);
    }

    // may return null
    public BaseUnit findUnitBuyInstanceId(int instanceId)
    {
        Race[] races = battleField.races;

        for (int i = 0; i < races.Length; ++i)
        {
            BaseUnit unit = races[i].findUnitBuyInstanceId(instanceId);
            if (unit != null)
            {
                return unit;
            }
        }

        // error //

        StringBuilder debugStr = new StringBuilder(256);
        debugStr.Append("unit not found in any race: ").Append(instanceId);
        // error message details //
        for (int i = 0; i < races.Length; ++i)
        {
            Race race = races[i];

            debugStr.AppendLine().Append("  race units: userId=").Append(race.getUserId());

            foreach (DynamicUnit unit in race.created_units)
            {
                debugStr.AppendLine().Append("    ").Append(unit.instanceId);
            }
        }

        Debug.LogError(debugStr.ToString());
        return null;
    }

    /// <summary>
    /// Builds the board from the session's await data, then sets each player's chip counts from
    /// their wallets.
    /// </summary>
    public void fillFromStartGame()
    {
        fillMap();
        fillInitialChipCounts();
    }

    void fillMap()
    {

        GameAwaitData data = _gameSession.getGameAwaitData();
        foreach (BeardmanFieldCell cellData in data.Cells)
        {
            spawnChip(cellData.Index, cellData.Kind);
        }
    }

    /// <summary>
    /// Armies and players are matched by index, so this relies on the same army order that Awake
    /// used.
    /// </summary>
    void fillInitialChipCounts()
    {
        SharedArmy[] armies = _gameSession.getPlayers();
        for (int i = 0; i < players.Length; ++i)
        {
            if (players[i] != null)
            {
                SharedWallet sharedWallet = armies[i].Wallet;
                WarriorCost cost = getUsableChipCounts(sharedWallet);
                players[i].setChipCounts(cost);
            }
        }
    }

    private long _myId;
    private bool _isTurnProcessing;
    private bool _isSurrender;

    public void requestUnit(long playerId, int unitId)
    {
        _gameSession.requestUnit(playerId, unitId);
    }
    public void sendCommand(long playerId, DynamicUnitCommand cmd)
    {
        _gameSession.requesSendCommand(playerId, cmd);
    }
    /// <summary>
    /// Dreaminess clouds and treasure chests become map effects rather than player units. For any
    /// other summon, the owner's chip counts are refreshed from the wallet when one is sent, and
    /// the unit is then created for that player.
    /// </summary>
    public void processUnitSummon(int packetIndex, SummonedUnitData x)
    {
        if( UnitType.isDreaminessCloud( x.Unit.TemplateID ) )
        {
           spawnMapEffect(MapAbilityType.Dreaminess, x);
        }
        else if ( UnitType.isTreasureChest( x.Unit.TemplateID ) )
        {
            spawnMapEffect(MapAbilityType.Chest, x);
        }
        else
        {
            Player player = playerForId(x.Unit.OwnerID);
            if (x.Wallet != null)
            {
                player.setChipCounts(getUsableChipCounts(x.Wallet));
            }
            player.unitCreated();
            createUnitForPlayer(x, player);
        }       
    }

    /// <summary>
    /// The ability and carrier are cast without checks. The ids must therefore refer to a chest
    /// effect and a DynamicUnit, or the cast throws.
    /// </summary>
    public void processChestUnitData(int packetIndex, ChestUnitData x)
    {
        BaseMapAbility ability =  _mapEffectManager.findEffectWithId(x.ID);
        DynamicUnit carrier = (DynamicUnit)findUnitBuyInstanceId(x.CarrierID);
        ChestLogicHandler.processChestEvent(x, (ChestMapAbility)ability, carrier, this);
    }

    public void processCloudInteraction(int packetIndex, CloudInteractionResultData x)
    {
        CloudMapAbility cloud = (CloudMapAbility)_mapEffectManager.findEffectWithId(x.CloudID);
        DynamicUnit unit = (DynamicUnit)findUnitBuyInstanceId(x.UnitID);
        cloud.collect( unit );
    }

    /// <summary>
    /// Queues a server command on its owner unit. Unknown owners are skipped silently, apart from
    /// the log that findUnitBuyInstanceId writes.
    /// </summary>
    public void processUnitCommand(DynamicUnitCommand x)
    {
        BaseUnit ownerUnit = findUnitBuyInstanceId(x.ownerInstanceId);
        if (ownerUnit != null)
        {
            DynamicUnit dynaUnit = ownerUnit as DynamicUnit;
            if (dynaUnit != null)
            {
                dynaUnit.addCommand( x, false );
            }
            else
            {
                Debug.LogError("cant add command to not a DynamicUnit");
            }
        }
    }

    public void processGameAbilityUpdateData(int packetIndex, GameAbilityUpdateData x)
    {
        for (int i = 0; i < x.Affected.Count; ++i)
        {
            BaseUnit unit = findUnitBuyInstanceId(x.Affected[i].ID);
            if (unit != null)
            {
                DynamicUnit _dynaUnit = unit as DynamicUnit;
                if (_dynaUnit != null)
                {
                    AbilityExecutor.updateEffects(_dynaUnit, x.Affected[i], packetIndex);
                }
                else
                {
                    Debug.LogError("cant to update effect not on a DynamicUnit");
                }
            }
            else
            {
                Debug.LogError("unit not found: instanceId="+ x.Affected[i].ID);
            }
        }
    }

    /// <summary>
    /// A UnitID of 0 means the abilities have no casting unit, and they are executed with a null
    /// unit.
    /// </summary>
    public void processUsedAbilityData(int packetIndex, UsedAbilityData x)
    {
        if (x.UnitID == 0)
        {
            AbilityExecutor.abilityUsed(null, x.Abilities, packetIndex);
        }
        else
        {
            useAbilityOnUnit(packetIndex, x.UnitID, x.Abilities);
        }
    }

    public void processHeroUsedAbilityData(int packetIndex, HeroUsedAbilityData x)
    {
        useAbilityOnUnit(packetIndex, x.HeroID, x.Abilities);
    }

    private void useAbilityOnUnit(int packetIndex, int unitId, List<AbilityEvent> abilities)
    {
        BaseUnit unit = findUnitBuyInstanceId(unitId);
        if (unit != null)
        {
            DynamicUnit _dynaUnit = unit as DynamicUnit;
            if (_dynaUnit != null)
            {
                AbilityExecutor.abilityUsed(_dynaUnit, abilities, packetIndex);
            }
            else
            {
                Debug.LogError("cant to update effect not on a DynamicUnit");
            }
        }
        else
        {
            Debug.LogError("unit not found: instanceId=" + unitId);
        }
    }

    public void processHeroEffectStopData(int packetIndex, HeroEffectStopData x)
    {
        int unitId = x.HeroID;
        BaseUnit unit = findUnitBuyInstanceId(unitId);
        if (unit != null)
        {
            DynamicUnit dynaUnit = unit as DynamicUnit;
            if (dynaUnit != null)
            {
                AbilityExecutor.stopHeroAbility(dynaUnit, x, packetIndex);
            }
            else
            {
                Debug.LogError("cant to update effect not on a DynamicUnit");
            }
        }
        else
        {
            Debug.LogError("unit not found: instanceId=" + unitId);
        }
    }

    public void processTrapDamageDealtData(int packetIndex, TrapDamageDealtData x)
    {
    }

    public void processTrapCellEffectData(int packetIndex, TrapCellEffectData x)
    {
    }

    /// <summary>
    /// Stolen-chip effects are run through the owning race's Gate, which must be a Hero.
    /// </summary>
    public void processStolenChipEffectData(int packetIndex, StolenChipEffectData x)
    {
        Race race = Array.Find(battleField.races, (rc) => rc.getUserId() == x.OwnerID);
        if (race)
        {
            if (race.Gate && race.Gate is Hero)
            {
                AbilityExecutor.executeTurnAbilities(race.Gate.gameObject, x.AbilityID, x, packetIndex);
            }
            else
            {
                Debug.LogError("Race have any hero in a squad");
            }
        }
        else
        {
            Debug.LogError("Rase is null");
        }
    }


    /// <summary>
    /// Replays a tunnel summon as an attack ability from the owner's pet. SubParam carries the
    /// tunnel length, for example Start 3 and End 9 gives 6.
    /// </summary>
    public void processSummonedTunnelData(int packetIndex, SummonedTunnelData x)
    {
        Pet race = GetRaceByOwnerID(x.Tunnel.OwnerID).petObject;

        AbilityEvent evt = new AbilityEvent();
        evt.AttackerID = race.instanceId;
        evt.AbilityID = 11301;
        evt.SubParam = Mathf.Abs(x.Tunnel.Start - x.Tunnel.End);

        AbilityExecutor.executeAttackAbilities(race, 0, new List<AbilityEvent>() { evt }, packetIndex);
    }

    public void processUnitEnteredTunnelData(int packetIndex, UnitEnteredTunnelData x)
    {
    }

    /// <summary>
    /// Forces the unit's health to 0 for that packet. Unknown ids are ignored.
    /// </summary>
    public void unitHasToBeDead(int packetIndex, int unitInstanceId)
    {
        BaseUnit unit = findUnitBuyInstanceId(unitInstanceId);
        if (unit != null)
        {
            unit.setHealthChecked(packetIndex, 0);
        }
    }

    /// <summary>
    /// The attacker's targeting of the unit is cleared before the target is killed.
    /// </summary>
    public void attackTargetIsDead(int packetIndex, int unitInstanceId, int targetInstanceId)
    {
        clearAttackTargetedToUnit(unitInstanceId, targetInstanceId);
        unitHasToBeDead(packetIndex, targetInstanceId);
    }


    private void clearAttackTargetedToUnit(int unitId, int targetInstanceId)
    {
        BaseUnit unit = findUnitBuyInstanceId(unitId);
        if (unit != null)
        {
            DynamicUnit dynaUnit = unit as DynamicUnit;
            if (dynaUnit != null)
            {
                dynaUnit.clearAttackTargetedToUnit(targetInstanceId);
            }
            else
            {
                Debug.LogError("cant to update effect not on a DynamicUnit");
            }
        }
        else
        {
            Debug.LogError("unit not found: instanceId=" + unitId );
        }
    }

    /// <summary>
    /// A summon from a user click takes one unit from the race's profile count; other appear types
    /// leave it. The type checks are independent, so a template that matches several of them
    /// creates a unit for each. A boss is created only while the race has no enslaved boss.
    /// </summary>
    void createUnitForPlayer(SummonedUnitData data, Player player)
    {
        int templateId = data.Unit.TemplateID;
        int instanceId = data.Unit.ID;

        Race race = player.race;
        BaseUnitProfile unitProfile = race.findUnitProfile(templateId);
        if (unitProfile != null)
        {
            if (data.AppearType == UnitAppearType.USER_CLICK)
            {
                unitProfile.count--;
            }
        }
        else
        {
            Debug.LogErrorFormat("unit not found in race: unitId={0}, playerId={1}", data.Unit.TemplateID, player.userId);
        }
 
        if (UnitType.isBoss(templateId) && race.enslavedBoss == null)
        {
            race.CreateBoss(data, instanceId);
        }
        if (UnitType.isUnit(templateId))
        {
            race.CreateUnit(data, instanceId);
        }
        if( UnitType.isPet(templateId) )
        {
            race.CreatePet( templateId, instanceId );
        }
        if (UnitType.isDynamicSummon(templateId))
        {
            race.CreateUnit(data, instanceId);
        }
    }

    /// <summary>
    /// The loser is the race whose id is not WinnerID. If WinnerID matches neither race, races[0]
    /// is treated as the loser. Start subscribes OnRaceLose to each race's OnLose event, and
    /// rewards and the end window are handled there.
    /// </summary>
    public void processEndGame(GameEndData gameEndData)
    {
        hideStartGameHint(true);

        Race lostPlayerRace = gameEndData.WinnerID == battleField.races[0].getUserId() ? battleField.races[1] : battleField.races[0];
        lostPlayerRace.lose();
    }

    public void surrender()
    {
        // Recorded so that OnRaceLose can mark the SurrenderWindow as a loss.
        _isSurrender = true;
        _gameSession.surrender();
    }

    public void connectionLost()
    {
        Hint.instance.Show("ServerErrorHint");
    }

    /// <summary>
    /// Any id that is not players[0]'s resolves to players[1].
    /// </summary>
    private Player playerForId(long userId)
    {
        return players[0].userId == userId ? players[0] : players[1];
    }
  
    /// <summary>
    /// Only blue, green and purple chips are copied from the wallet into the cost.
    /// </summary>
    private WarriorCost getUsableChipCounts(SharedWallet wallet)
    {
        WarriorCost cost = new WarriorCost();
        cost.blue  = wallet.GetCount(ChipKind.Blue);
        cost.green = wallet.GetCount(ChipKind.Green);
        cost.purple = wallet.GetCount(ChipKind.Purple);
        return cost;
    }

    /// <summary>
    /// Accumulates chests earned during the match; getReward adds them to the reward at the end.
    /// </summary>
    public void AddRewardChest(int count = 1)
    {
        if (!dynamicResources.ContainsKey(ResourceKind.Chests))
        {
            dynamicResources.Add(ResourceKind.Chests, count);
        }
        else
        {
            dynamicResources[ResourceKind.Chests] += count;
        }
    }

    #region some manipulations

    public void startShakeChipAtPosition(Vector2 pos)
    {
        Chip chip = getChip(pos);
        if (chip != null)
        {
            chip.StartShake(0);
        }
    }

    public void stopShakeChipAtPosition(Vector2 pos)
    {
        Chip chip = getChip(pos);
        if (chip != null)
        {
            chip.StopShake();
        }
    }

    /// <summary>
    /// Visits every cell; empty cells are skipped inside stopShakeChipAtPosition.
    /// </summary>
    public void stopShakeAllChips()
    {
        Vector2 pos;
        for (int x = 0; x < MAP_WIDTH; x++)
        {
            for (int y = MAP_HEIGHT - 1; y >= 0; y--)
            {
                pos = new Vector2(x, y);
                stopShakeChipAtPosition(pos);
            }
        }
    }

    /// <summary>
    /// Truncates the coordinates to ints. The map indexer receives them without a bounds check.
    /// </summary>
    public Chip getChip(Vector2 pos)
    {
        int x = (int)pos.x;
        int y = (int)pos.y;
        return map[x, y];
    }

    public void clearMatchLine()
    {
        matchLine.Clear();
    }

    public void addChipToMatchLine(Vector2 pos)
    {
        addChipToMatchLine(getChip(pos));
    }

    public void addChipToMatchLine(int index)
    {
        addChipToMatchLine(map.getChip(index));
    }

    void addChipToMatchLine(Chip chip)
    {
        if (chip != null)
        {
            matchLine.AddPoint(chip.transform.position);
        }
    }

    /// <summary>
    /// Moves the chip's map entry and its index before animating it. Any bonus blow started for
    /// this chip during the turn falls along with it.
    /// </summary>
    public void fallChip(int indexFrom, int indexTo)
    {
        Chip chip = map.getChip(indexFrom);
        map.clearChip(indexFrom);
        chip.index = indexTo;
        map.setChip(chip);
        Vector3 pos = GetScreenPos(indexTo);
        chip.FallTo(pos, 0);

        ChipBlow _blow;
        if (_bonusBlows.TryGetValue(chip, out _blow))
        {
            _blow.FallTo(pos, 0);
        }
    }

    /// <summary>
    /// A Lightning chip spawned without a level is given bonus level 2. Any chip already in the
    /// cell is hidden and removed first, so the cell ends up holding exactly the new chip.
    /// </summary>
    public void spawnChip(int index, ChipKind kind, int bonusLevel=0  )
    {
        if(bonusLevel == 0 && kind == ChipKind.Lightning)
        {
            bonusLevel = 2;
        }
        Chip chip = map.getChip(index);
        if (chip != null)
        {
            chip.Hide(0);
            map.clearChip(index);
        }
        chip = chipsCache.Take(ChipKindMapper.map(kind));
        chip.index = index;
        chip.bonusLevel = bonusLevel;
        map.setChip(chip);

        Vector3 pos = GetScreenPos(index);
        chip.ShowAt(pos, 0);
    }

    /// <summary>
    /// The chip is entered in the map at its target cell at once, but it appears
    /// cellsInCollumnWillBeSpawned rows higher and falls into place. For example, CellIndex row 3
    /// with 2 spawned gives a start row of 3 - 1 - 2 = 0 and an end row of 2.
    /// </summary>
    public void spawnChipAtTop(int index, ChipKind kind, int cellsInCollumnWillBeSpawned)
    {
        Chip chip = chipsCache.Take(ChipKindMapper.map(kind));
        chip.index = index;
        map.setChip(chip);
        CellIndex cellIdx = new CellIndex(index);
        Vector3 pos = GetScreenPos(new Vector2(cellIdx.x - 1, cellIdx.y - 1 - cellsInCollumnWillBeSpawned));
        chip.ShowAt(pos, 0);
        chip.FallTo(GetScreenPos(new Vector2(cellIdx.x - 1, cellIdx.y -1)), 0);
    }

    /// <summary>
    /// Blue, green and purple chips add one to the player's matching count; other kinds add
    /// nothing. The chip is removed from the map, and the blow effect is shown at its position.
    /// </summary>
    public void explodeCell(int index, Player player)
    {
        Chip chip = map.getChip(index);
        switch (chip.kind)
        {
            case ChipKindLocal.Blue:
                player.blueCount += 1;
                break;
            case ChipKindLocal.Green:
                player.greenCount += 1;
               break;
            case ChipKindLocal.Purple:
                player.purpleCount += 1;
                break;
        }
        chip.Hide();
        map.clearChip(index);
        effectsManager.ShowChipBlow(chip.kind, chip.bonusLevel, chip.chipTransform.localPosition, 0);
    }

    private Dictionary<Chip, ChipBlow> _bonusBlows = new Dictionary<Chip, ChipBlow>();
    /// <summary>
    /// Starts at most one blow per chip. The dictionary is cleared at the start of each turn in
    /// processTurnEvents. The delay grows with the chain level: level 3 waits 3 x 0.2 = 0.6 s.
    /// </summary>
    public void activateBonusChip(Chip chip, int delayLevel)
    {
        if (!_bonusBlows.ContainsKey(chip))
        {
            float delay = delayLevel * BONUS_BLOW_DELAY;
            ChipBlow chipBlow = effectsManager.ShowChipBlow(chip.kind, chip.bonusLevel, GetScreenPos(chip.index), delay);
            _bonusBlows.Add(chip, chipBlow);
        }
    }

    public void processBonusCell(int index, ChipKind kind, List<int> indexes, Player player)
    {
        StartCoroutine(processBonusCellImp(index, kind, indexes, player));
    }

    /// <summary>
    /// Hides the bonus chip and starts its blow, then waits 0.7 s before applying its effect. The
    /// cell is cleared only after the effect. Hammer heals only in race mode; the colour bonuses
    /// work only in ship mode and log an error in race mode.
    /// </summary>
    private IEnumerator processBonusCellImp(int index, ChipKind kind, List<int> indexes, Player player)
    {
        Chip chip = map.getChip(index);
        chip.Hide();

        activateBonusChip(chip, 0);
        yield return new WaitForSeconds(0.7f);


        List<Chip> tempChipList = new List<Chip>();
        switch (kind)
        {
            case ChipKind.Hammer:
                if ((gameMode & GameMode.RaceGame) == gameMode)
                {
                    healByHammer();
                }
                break;
            case ChipKind.Arrow:
            case ChipKind.Bomb:
                blowChips(indexes, player);
                break;

            case ChipKind.Lightning:
                // The struck chip is chosen at random from indexes and is used only for the
                // visual. indexes must not be empty here.
                Chip chipToAttack = map.getChip(indexes[UnityEngine.Random.Range(0, indexes.Count)]);
               
                showLightning(chip, chipToAttack);
                blowChips(indexes, player);
                break;

            case ChipKind.LightningToUnit:
                if ((gameMode & GameMode.RaceGame) == gameMode)
                {
                    strikeEnemyWithLightning(chip);
                }
                else
                {
                    tempChipList.Clear();
                    tempChipList.Add(chip);
                    shipBattleField.applyChips(tempChipList);
                }
                break;


            case ChipKind.BlueBonus:
            case ChipKind.GreenBonus:
            case ChipKind.RedBonus:
                if ((gameMode & GameMode.RaceGame) == gameMode)
                {
                    Debug.LogError("wrong game mode: " + gameMode);
                    break;
                }

                tempChipList.Clear();
                tempChipList.Add(chip);
                shipBattleField.applyChips(tempChipList);
                break;
        }
        map.clearChip(index);
    }

    /// <summary>
    /// Only normal chips explode. Other kinds in the list stay on the board.
    /// </summary>
    void blowChips(List<int> indexes, Player player)
    {
        foreach (int index in indexes)
        {
            Chip chip = map.getChip(index);
            if (chip.isNormal)
            {
                explodeCell(index, player);
            }
        }
    }

    void showLightning(Chip chip, Chip attackChip)
    {
        effectsManager.LightningAttackChip(chip.transform.position, attackChip, 0);
    }

    void healByHammer()
    {
        effectsManager.ShowRepairGate(currentPlayer.race,0);
    }

    /// <summary>
    /// Picks a random created unit of the current player's enemy. Nothing happens when the enemy
    /// has no units.
    /// </summary>
    void strikeEnemyWithLightning(Chip chip)
    {
        Race rc = currentPlayer.enemy.race;
        if (rc.created_units.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, rc.created_units.Count);
            DynamicUnit targetUnit = rc.created_units[index];
            effectsManager.ShowLightning(chip.transform.position, targetUnit, 0);
        }
    }

    void spawnMapEffect( MapAbilityType type, SummonedUnitData x )
    {
        if (battleField != null) // a ship game has no race battle field for the chest and the cloud
            _mapEffectManager.Play( type, x );
    }
#endregion

#region reshuffle handling

    public void reshuffleField(List<EvtBase> reshuffleEvents, EvtSneaky eventSneaky)
    {
        StartCoroutine(reshuffleFieldImp(reshuffleEvents, eventSneaky));
    }

    /// <summary>
    /// Sequence: scatter and shake chips into one of five layouts, show the rune after 0.2 s, move
    /// chips to their shuffled cells 1.1 s later, then play the sound and stop shaking 1.0 s after
    /// that, about 2.3 s in all.
    /// </summary>
    private IEnumerator reshuffleFieldImp(List<EvtBase> reshuffleEvents, EvtSneaky eventSneaky)
    {
        // Random.Range with int bounds excludes the maximum, so runaKind is 1 to 5. This needs at
        // least five reshuffle layouts.
        int runaKind = UnityEngine.Random.Range(1, 6);
        reshuffleForward(runaKind);
        yield return new WaitForSeconds(Game.BONUS_BLOW_DELAY);
        effectsManager.ShowReshuffleRuna(runaKind);
        yield return new WaitForSeconds(Game.FALL_DURATION + 0.35f);
        reshuffleBack(reshuffleEvents, eventSneaky);
        yield return new WaitForSeconds(Game.FALL_DURATION + 0.25f);

        SoundManager.instance.playEffect(SoundID.chipsShuffle);
        stopShakeAllChips();
    }

  #endregion

    #region turns & moves
    /// <summary>
    /// Turn events are played back by a coroutine. _isTurnProcessing stays true until turnFinished
    /// is called back, and finishCurrentTurn waits on it before switching players. The last
    /// constructor argument fixes the acting player as the one current at this moment.
    /// </summary>
    public void processTurnEvents(int packetIndex, GameTurnData data)
    {
        _isTurnProcessing = true;

        TurnEventHandler turnEventHandler = new TurnEventHandler(this, data.Events, !_gameSession.isMyMove, turnFinished, currentPlayer);
        _bonusBlows.Clear();
        StartCoroutine(turnEventHandler.processTurnEvents());

        SoundManager.instance.playEffect(SoundID.chipsMatch);
    }

    private void turnFinished()
    {
        _isTurnProcessing = false;
        Debug.Log("turnFinished");
    }

    /// <summary>
    /// Starts at most one waiting coroutine. Further calls while it runs are ignored, so a turn is
    /// never switched twice.
    /// </summary>
    public void finishCurrentTurn()
    {
        if (_waitingForTurnProcessing == null)
        {
            _waitingForTurnProcessing = StartCoroutine(waitForTurnProcessing());
        }
    }

    Coroutine _waitingForTurnProcessing;

    private IEnumerator waitForTurnProcessing()
    {
        yield return null; // StartCoroutine returns after the null below when nothing is processing: a frame first
        if (_isTurnProcessing)
        {
            Debug.Log("waitForTurnProcessing started");
            while (_isTurnProcessing)
            {
                yield return null;
            }
            Debug.Log("waitForTurnProcessing finished");
        }

        _waitingForTurnProcessing = null;

        SwitchPlayers();
    }

    /// <summary>
    /// Locks input after sending, so the player cannot move again until the next StartMove.
    /// </summary>
    public void doTurn(long playerId, List<int> selectedChips)
    {
        _gameSession.doTurn(playerId, selectedChips);
        currentPlayer.LockMove();
    }

    void SwitchPlayers()
    {
        currentPlayer.EndMove();

        setupNextTurn();

        currentPlayer.StartMove();

        startTime = Time.time;
    }

    /// <summary>
    /// The active player comes from the session; any id other than players[0]'s selects players[1].
    /// The move duration is also refreshed from the session for every turn.
    /// </summary>
    void setupNextTurn()
    {
        _currentPlayer = _gameSession.activePlayerId == players[0].userId ? players[0] : players[1];
        _moveDuration = _gameSession.turnDuration;
    }
    #endregion

    void Update()
	{
		currentTime = Time.time;
	}

    #region reshuffle methods
    /// <summary>
    /// The layout is a flat array read row by row, so it needs MAP_WIDTH * MAP_HEIGHT entries. Cell
    /// (2,1) on a 6-wide grid uses entry 1 * 6 + 2 = 8. Each chip starts after its own random delay
    /// of up to 0.2 s.
    /// </summary>
    private void reshuffleForward(int runaKind)
    {
        Vector3[] vectors = _reshuffleOffsets[runaKind - 1];

        for (int y = 0; y < MAP_HEIGHT; y++)
        {
            for (int x = 0; x < MAP_WIDTH; x++)
            {
                Chip chip = map[x, y];
                if (chip != null)
                {
                    float delay = UnityEngine.Random.Range(0, BONUS_BLOW_DELAY);
                    chip.StartShake(delay);
                    chip.MoveTo(vectors[y * MAP_WIDTH + x], delay);
                }
            }
        }
    }

    /// <summary>
    /// Each event swaps the index fields of two chips. The map is written only after every event
    /// has been read, so each event still finds the chips that were in place before the shuffle.
    /// </summary>
    private void reshuffleBack(List<EvtBase> reshuffleEvents, EvtSneaky eventSneaky)
    {
        List<Chip> movementChips = new List<Chip>(MAP_HEIGHT * MAP_WIDTH);
        for (int i = 0; i < reshuffleEvents.Count; i++)
        {
            EvtReshuffle ev = (EvtReshuffle)reshuffleEvents[i];
            Chip cell1 = map.getChip(ev.Index);
            Chip cell2 = map.getChip(ev.To);
            cell1.index = ev.To;
            cell2.index = ev.Index;
            movementChips.Add(cell1);
            movementChips.Add(cell2);
        }
        for (int i = 0; i < movementChips.Count; i++)
        {
            map.setChip(movementChips[i]);
        }
        // Every index after the first in the sneaky list is replaced with a new chip of its kind.
        // The cell is cleared beforehand, so spawnChip finds it empty.
        if (eventSneaky != null)
        {
            for (int i = 1; i < eventSneaky.Indexes.Count; i++)
            {
                int index = eventSneaky.Indexes[i];
                Chip chip = map.getChip(index);
                chip.Hide();
                map.clearChip(index);
                spawnChip(index, eventSneaky.Kind, 0);
            }
        }
        // Animates every swapped chip to the screen position of its new index, each after a random
        // delay of up to 0.2 s.
        for (int i = 0; i < movementChips.Count; i++)
        {
            Chip chip = movementChips[i];
            chip.MoveTo(GetScreenPos(chip.index), UnityEngine.Random.Range(0, BONUS_BLOW_DELAY));
        }
    }
    #endregion

    /// <summary>
    /// On pause the session is asked to surrender if it is online. On resume the pause menu is
    /// opened after a delay.
    /// </summary>
    private void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            Debug.Log("application is paused");
            _gameSession.surrendedIfOnline( );
        }
        else
        {
            Debug.Log("application is unpaused");
            StartCoroutine(delayedUnsleep());
        }
    }

    /// <summary>
    /// Does nothing while the tutorial enables pausing. Otherwise it waits until the game has
    /// started and 1.3 s more, then opens the race or ship pause menu unless it is already open.
    /// </summary>
    private IEnumerator delayedUnsleep()
    {
        if (Tutorial.isPauseEnabled())
        {
            yield break;
        }


        while (!isGameStarted)
        {
            yield return null;
        }

        yield return new WaitForSeconds(1.3f);
            
        if ((gameMode & GameMode.RaceGame) == gameMode)
        {
            if (GameUI.instance.isPaused == false)
            {
                GameUI.instance.OnPauseButtonClick( );
            }
        }
        else if (shipBattleField.shipUI.isPaused == false)
        {
            shipBattleField.shipUI.OnPauseButtonClick( );
        }
    }

}

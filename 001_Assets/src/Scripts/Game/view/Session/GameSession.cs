/*
 * Links one game to its server and its field view. Player actions are forwarded to the serialized
 * server. Server events arrive through the process methods, which update the stored players,
 * active player and end data and pass the events on to the view. setSessionData must come before
 * startLevelForCurrentSession, processGameAwait before getGameAwaitData, and setView before events
 * that reach the view without a null check. End-game and lost-connection states are kept so they
 * can be replayed once the level scene has loaded.
 */
using System.Collections;
using System.Collections.Generic;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using UnityEngine;

public class GameSession : MonoBehaviour {
    /// <summary>
    /// Every request method delegates here, and its concrete type decides whether surrendedIfOnline
    /// does anything.
    /// </summary>
    [SerializeField] private Server server;

    private SessionData _sessionData;
    private GameStartDataWrapper _startGameData;
    private GameEndData _gameEndData;
    private IFieldView _view;
    /// <summary>
    /// Null until processGameAwait runs; GameLauncher polls getPlayers to detect that moment.
    /// </summary>
    private SharedArmy[] _players;
    private long _myId;
    private long _activePlayerId;
    private int _turnDuration;
    private bool _isArena;
    private bool _isConnectionLost;

    void Start() {
    }

    void Update() {
    }

    /// <summary>
    /// The same data is also handed to the server.
    /// </summary>
    public void setSessionData(SessionData data) {
        _sessionData = data;
        server.setSessionData(_sessionData);
    }

    public void setMyId(long myId) {
        _myId = myId;
    }

    public void setView(IFieldView view) {
        _view = view;
    }

    public void breakGame() {
        server.breakGame();
    }

    public SharedArmy[] getPlayers() {
        return _players;
    }

    public GameAwaitData getGameAwaitData() {
        // Needs processGameAwait to have run first; until then _startGameData is null.
        return _startGameData.gameAwaitData;
    }

    public GameEndData getGameEndData() {
        return _gameEndData;
    }

    /// <summary>
    /// True when the player id from the last game start, turn start or timeout equals this client's
    /// id.
    /// </summary>
    public bool isMyMove {
        get { return _activePlayerId == _myId; }
    }

    public long myId {
        get { return _myId; }
    }

    public long activePlayerId {
        get { return _activePlayerId; }
    }

    public int turnDuration {
        get { return _turnDuration; }
    }

    public bool isArena {
        get { return _isArena; }
    }

    public void doTurn(long playerId, List<int> selectedChips) {
        server.doTurn(playerId, selectedChips);
    }

    public void requestUnit(long playerId, int unitId) {
        server.requestUnit(playerId, unitId);
    }

    public void adminSummon(long playerId, int unitId) {
        server.requestAdminSummon(playerId, unitId);
    }

    public void requesSendCommand(long playerId, DynamicUnitCommand cmd) {
        server.requestCustomCommand(playerId, cmd);
    }

    /// <summary>
    /// The flag is kept so that a view attached later still learns of the loss through the
    /// scene-loaded callback.
    /// </summary>
    public void connectionLost() {
        _isConnectionLost = true;

        if (_view != null) {
            _view.connectionLost();
        }
    }

    /// <summary>
    /// Loads the scene for the session's game mode. The callback runs after loading and replays any
    /// end-game or lost-connection state that arrived in the meantime.
    /// </summary>
    public void startLevelForCurrentSession() {
        App.instance.windowManager.PushScene(sceneNameForMode(_sessionData.gameMode),
            (string sceneName) => { checkForEndGameOrLostConnection(); });
    }

    void checkForEndGameOrLostConnection() {
        if (_gameEndData != null)
            _view.processEndGame(_gameEndData);
        if (_isConnectionLost) _view.connectionLost();
    }

    public void surrender() {
        server.surrender(_myId);
    }

    public void readyForArenaGame() {
        server.readyForArenaGame(_myId);
    }

    /// <summary>
    /// Acts only for a RemoteServer: it stops the server, then after one second reports a game end
    /// locally with the opponent as winner.
    /// </summary>
    public void surrendedIfOnline() {
        if (server is RemoteServer) {
            server.stop();
            StartCoroutine(delayedPostSurrendOnServer());
        }
    }

    IEnumerator delayedPostSurrendOnServer() {
        yield return new WaitForSeconds(1);

        // The winner is the first player whose OwnerID is not this client's id.
        var winner = System.Array.Find(_players,
            (pl) => pl.OwnerID != myId);
        var gdata = new GameEndData {WinnerID = winner.OwnerID};
        Game.instance.processEndGame(gdata);
    }

    /// <summary>
    /// Only SimpleGame and ShipGame have scenes; any other mode logs an error and returns noScene.
    /// </summary>
    static string sceneNameForMode(GameMode gameMode) {
        switch (gameMode) {
            case GameMode.SimpleGame:
                return "Game";
            case GameMode.ShipGame:
                return "Ship";
        }

        Debug.LogError("no scene for gameMode=" + gameMode);
        return "noScene";
    }

    public void setActivePlayer(long turnPlayerID, int turnDuration) {
        _activePlayerId = turnPlayerID;
        _turnDuration = turnDuration;
    }

    /// <summary>
    /// Only remote and arena simulation sessions count toward profile stats, as a win when WinnerID
    /// equals this client's id. Plain local sessions are not recorded.
    /// </summary>
    void updateGameStats(GameEndData gameEndData) {
        if (_sessionData.sessionType == SessionType.remote || _sessionData.sessionType == SessionType.localArenaSimulation)
            Profile.instance.updateGameStats(gameEndData.WinnerID == _myId);
    }

    public void processArenaJoined(int packetIndex, ArenaJoinedData data) {
        Debug.Log("GS: processArenaJoined");
    }

    /// <summary>
    /// The data is stored before the view is told, because the view can be null during scene
    /// loading and the stored value is replayed later.
    /// </summary>
    public void processEndGame(int packetIndex, GameEndData gameEndData) {
        _gameEndData = gameEndData;
        updateGameStats(gameEndData);

        if (_view != null)
            _view.processEndGame(gameEndData);
    }

    /// <summary>
    /// Only ATTACKER_IS_DEAD and TARGET_IS_DEAD reach the view; any other code is only logged.
    /// </summary>
    public void processError(int packetIndex, ErrorCodeData errorData) {
        Debug.LogErrorFormat("GS: processError: code={0}, Param1={1}, Param2={2}",
            errorData.ErrorID, errorData.Param1, errorData.Param2);
        switch (errorData.ErrorID) {
            case ErrorCode.ATTACKER_IS_DEAD:
                _view.unitHasToBeDead(packetIndex, errorData.Param1);
                break;
            case ErrorCode.TARGET_IS_DEAD:
                _view.attackTargetIsDead(packetIndex, errorData.Param1, errorData.Param2);
                break;
        }
    }

    public void processGameAbilityUpdateData(int packetIndex, GameAbilityUpdateData x) {
        _view.processGameAbilityUpdateData(packetIndex, x);
    }

    /// <summary>
    /// Players are stored as Player1 then Player2, and the battlefield type is written into the
    /// profile for the level that follows.
    /// </summary>
    public void processGameAwait(GameStartDataWrapper data) {
        _startGameData = data;
        _players = new[] {_startGameData.gameAwaitData.Player1, _startGameData.gameAwaitData.Player2};
        _isArena = data.isArena;
        Profile.instance.GameType = data.battlefieldType;
    }

    public void processStartGame(int packetIndex, GameStartDataWrapper data) {
        Debug.Log("GS: processStartGame");
        setActivePlayer(data.gameStartData.TurnID, data.gameStartData.TurnTime);
        _view.processStartGame(data);
    }

    public void processUnitSummon(int packetIndex, SummonedUnitData x) {
        // A summon owned by someone other than the active player is logged but still passed to the
        // view.
        if (x.Unit.OwnerID != _activePlayerId) {
            Debug.LogErrorFormat("player id mismatch: unitOwner={0}, activePlayerId={1}", x.Unit.OwnerID,
                _activePlayerId);
        }

        _view.processUnitSummon(packetIndex, x);
    }

    public void processTurn(int packetIndex, GameTurnData data) {
        Debug.Log("GS: processTurn");
        _view.processTurnEvents(packetIndex, data);
    }

    /// <summary>
    /// Turn start and turn timeout are handled the same way: record the next player and turn time,
    /// then tell the view to finish the current turn.
    /// </summary>
    public void processTurnStart(int packetIndex, GameTurnStartData data) {
        Debug.Log("GS: processTurnStart");
        setActivePlayer(data.TurnID, data.TurnTime);
        _view.finishCurrentTurn();
    }

    public void processTurnTimeout(int packetIndex, GameTurnTimeoutData data) {
        Debug.Log("GS: processTurnTimeout");
        setActivePlayer(data.TurnID, data.TurnTime);
        _view.finishCurrentTurn();
    }

    public void processCustomCommand(DynamicUnitCommand cmd) {
        _view.processUnitCommand(cmd);
    }

    public void processChestUnitData(int packetIndex, ChestUnitData x) {
        _view.processChestUnitData(packetIndex, x);
    }

    public void processCloudInteraction(int packetIndex, CloudInteractionResultData x) {
        _view.processCloudInteraction(packetIndex, x);
    }

    public void processUsedAbilityData(int packetIndex, UsedAbilityData x) {
        _view.processUsedAbilityData(packetIndex, x);
    }

    public void processHeroUsedAbilityData(int packetIndex, HeroUsedAbilityData x) {
        _view.processHeroUsedAbilityData(packetIndex, x);
    }

    public void processHeroEffectStopData(int packetIndex, HeroEffectStopData x) {
        _view.processHeroEffectStopData(packetIndex, x);
    }

    public void processTrapDamageDealtData(int packetIndex, TrapDamageDealtData x) {
        _view.processTrapDamageDealtData(packetIndex, x);
    }

    public void processTrapCellEffectData(int packetIndex, TrapCellEffectData x) {
        _view.processTrapCellEffectData(packetIndex, x);
    }

    public void processStolenChipEffectData(int packetIndex, StolenChipEffectData x) {
        _view.processStolenChipEffectData(packetIndex, x);
    }

    public void processUnitEnteredTunnelData(int packetIndex, UnitEnteredTunnelData x) {
        _view.processUnitEnteredTunnelData(packetIndex, x);
    }

    public void processSummonedTunnelData(int packetIndex, SummonedTunnelData x) {
        _view.processSummonedTunnelData(packetIndex, x);
    }
}

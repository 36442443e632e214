/*
 * Client side of an online arena match, talking to the server through the shared NetProtocol
 * instance. init subscribes to packet and connection events and sends the join request; stop
 * unsubscribes and disconnects. In between, game actions go out as protocol commands. Turn and
 * summon requests are sent only while the local player is the active one. Incoming packets go to
 * the inherited packet handler, and a lost connection is reported to the game session.
 */
using UnityEngine;
using System.Collections.Generic;

using taltalia.enums;
using taltalia.model;
using taltalia.network;
using taltalia.network.data;
using taltalia.interfaces;
using core.model.fakes;


public class RemoteServer : Server {
    [SerializeField]
    private GameObject humanPlayerView;

    [SerializeField]
    private GameObject remotePlayerView;

    private NetProtocol _protocol;

    public RemoteServer() { }

    /// <summary>
    /// The user id comes from the join packet itself and is passed to the session before the packet
    /// is sent.
    /// </summary>
    public override void init() {
        _protocol = NetProtocol.instance;
        _protocol.OnPacketRecievedEvent += OnPacketRecieved;
        _protocol.OnStatusChangedEvent += OnStatusChanged;

        _isOnlineArena = true;

        RequestJoinArena packet = CommandFactory.joinArena();
        _myId = packet.UserID;
        _state = State.disconnected;
        gameSession.setMyId(_myId);
        _protocol.send(packet);
    }

    /// <summary>
    /// Unsubscribes before disconnecting, then drops the reference; a second call only resets the
    /// state.
    /// </summary>
    public override void stop() {
        _state = State.disconnected;
        if (_protocol != null) {
            _protocol.OnPacketRecievedEvent -= OnPacketRecieved;
            _protocol.OnStatusChangedEvent -= OnStatusChanged;

            _protocol.disconnect();
            _protocol = null;
        }
    }

    void OnPacketRecieved(IData packet) {
        packetRecieved(packet);
    }

    /// <summary>
    /// Only a loss is reported; a regained connection is ignored here.
    /// </summary>
    void OnStatusChanged(bool isConnected) {
        if (!isConnected) {
            gameSession.connectionLost();
        }
    }

    public override void breakGame() {
        _protocol.send(CommandFactory.leaveGame());
    }

    /// <summary>
    /// Sent only when the active player id equals this client's id; otherwise it is logged and
    /// dropped.
    /// </summary>
    public override void doTurn(long playerId, List<int> selectedChips) {
        if (_activePlayerId == _myId) {
            _protocol.send(CommandFactory.doTurn(selectedChips));
        }
        else {
            Debug.LogErrorFormat("not my move: activePlayerId={0}, myId={1}", _activePlayerId, _myId);
        }
    }

    public override void requestUnit(long playerId, int unitId) {
        if (_activePlayerId == _myId) {
            // Pet ids go out with the pet summon type, all others as ordinary units.
            SummonType summonType = UnitType.isPet(unitId) ? SummonType.Pet : SummonType.Unit;
            _protocol.send(CommandFactory.requestUnit(unitId, summonType));
        }
        else {
            Debug.LogErrorFormat("not my move: activePlayerId={0}, myId={1}", _activePlayerId, _myId);
        }
    }

    public override void requestAdminSummon(long playerId, int unitId) {
        _protocol.send(CommandFactory.adminSummonUnit(unitId));
    }

    public override void requestCustomCommand(long playerId, DynamicUnitCommand cmd) {
        _protocol.send(DynamicUnitCommandSerializer.createCommnad(cmd));
    }

    public override void surrender(long playerId) {
        _protocol.send(CommandFactory.leaveGame());
    }
    
    public override void readyForArenaGame(long playerId) {
        _protocol.send(CommandFactory.readyForArenaGame());
    }

    /// <summary>
    /// Developer overlay, shown only while developer buttons are active. It prints the state and
    /// whose move it is, and offers buttons that depend on the current state.
    /// </summary>
    void OnGUI() {
        if (!DeveloperButtonActivator.isActivated)
            return;

        GUI.Label(new Rect(500, 10, 160, 70), "ST: " + _state);
        GUI.Label(new Rect(500, 100, 160, 70), "MyMove: " + (_myId == _activePlayerId));

        if (_state == State.authorized) {
            if (GUI.Button(new Rect(0, 240, 160, 70), "joinPool")) {
                _protocol.send(CommandFactory.joinPool(12001));
            }

            if (GUI.Button(new Rect(0, 320, 160, 70), "joinArenaWithBot")) {
                _protocol.send(CommandFactory.joinArenaWithBot(12001));
            }
        }

        if (_state == State.joinedPool) {
            if (GUI.Button(new Rect(0, 320, 160, 70), "leavePool")) {
                _protocol.send(CommandFactory.leavePool());
            }
        }

        if (_state == State.gameStarted) {
            if (GUI.Button(new Rect(0, 400, 160, 70), "leaveGame")) {
                breakGame();
            }

            if (GUI.Button(new Rect(0, 480, 160, 70), "summobBotUnit")) {
                _protocol.send(CommandFactory.summonBotUnit(5025));
            }
        }
    }

    /// <summary>
    /// Against the bot, the opponent units are read from the local player's army and no hero
    /// configuration is passed for the guard. Otherwise both come from the remote player.
    /// </summary>
    protected override void selectOpponentArmy(SharedArmy localPlayer, SharedArmy remotePlayer, RequestJoinArena remotePlayerArmyConfiguration, SharedArenaUnit remotePlayerGuard) {
        ServerHelper.selectOponentUnits(ServerHelper.isBot(remotePlayer) ? localPlayer : remotePlayer);
        ServerHelper.selectOponentGuard(remotePlayerGuard, ServerHelper.isBot(remotePlayer) ? null : remotePlayerArmyConfiguration.SelectedHero);
    }
}

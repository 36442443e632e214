/*
 * Abstract MonoBehaviour base that turns incoming packets into calls on a GameSession while
 * tracking its own state and whose turn it is. Subclasses implement the sending side (init, stop,
 * doTurn and the other requests) and selectOpponentArmy, and feed received packets to
 * packetRecieved, which passes them to a PacketHandler built over this server. Start creates that
 * handler and then calls init; OnDestroy calls stop. Order matters: setSessionData should come
 * before GameAwaitData, whose handler reads _sessionData, and GameAwaitData must come before
 * GameStartData, which fills the wrapper the former created.
 */
using UnityEngine;
using System.Collections.Generic;
using taltalia.interfaces;
using taltalia.network.data;
using taltalia.model;
using taltalia.enums;
using Logic.Generic;


public abstract class Server: MonoBehaviour, IPacketAcceptor
{
	/// <summary>
	/// Receiver for most handled packets; the PlayerStatusData handler only changes _state and
	/// never reaches it.
	/// </summary>
	[SerializeField]
	protected GameSession gameSession;

	/// <summary>
	/// Starts as disconnected, the enum's first value; packets move it to authorized, joinedPool,
	/// gameStarted or gameFinished.
	/// </summary>
	protected State _state;
	/// <summary>
	/// Only read when building the start wrapper; nothing in this class assigns it.
	/// </summary>
	protected bool _isOnlineArena;

	/// <summary>
	/// Used to pick the local army out of GameAwaitData.
	/// </summary>
	protected long _myId;
	/// <summary>
	/// -1 until a game starts, then taken from the TurnID of game start, turn start and turn
	/// timeout packets.
	/// </summary>
	protected long _activePlayerId;

	/// <summary>
	/// Created on GameAwaitData and completed with GameStartData.
	/// </summary>
	protected GameStartDataWrapper _startGameData;

	protected SessionData _sessionData;

	private PacketHandler _packetHandler;


	//---------------------------------------------------

	public abstract void init();

	public abstract void stop();

	public abstract void breakGame();


	// ------------------ отсылка --------------


	public abstract void doTurn( long playerId, List<int> selectedChips );

	public abstract void requestUnit( long playerId, int unitId );

	public abstract void requestCustomCommand( long playerId, DynamicUnitCommand cmd );

	public abstract void surrender( long playerId ); 

	public abstract void readyForArenaGame( long playerId );

	public abstract void requestAdminSummon( long playerId, int unitId );



	// ------------- вызывается в самом начале боя, выбирает юнитов в зависимости от уровня и типа боя --------------------
	protected abstract void selectOpponentArmy( SharedArmy localPlayer, SharedArmy remotePlayer, RequestJoinArena remotePlayerArmyConfiguration, SharedArenaUnit remotePlayerGuard );



	// общая инициализация, вызывается после того, как скене все подгрузилось и персонажи созданы
	void Start()
	{
		// Created before init() so that any packet a subclass passes to packetRecieved during init
		// already has a handler.
		_packetHandler = new PacketHandler( this );

		// -1 means no player holds the turn yet.
		_activePlayerId = -1;

		init();
	}


	void OnDestroy()
	{
		stop();
	}


	//-------------------------------------------------------------------------------------


	// меняем данные от сцены после одного-двух боёв в тренировочке.
	public void setSessionData( SessionData data )
	{
		_sessionData = data;
	}


	//
	// --------------------packets --------------------------------------------
	//

	protected void packetRecieved( IData packet )
	{
		_packetHandler.process( packet );
	}

	 
	public void processPacket( int packetIndex, ArenaJoinedData data )
	{
		// Joining an arena resets the state to authorized, even straight after a finished game.
		_state = State.authorized;

		gameSession.processArenaJoined( packetIndex, data );
	}


	public void processPacket( int packetIndex, GameEndData gameEndData )
	{
		_state = State.gameFinished;

		gameSession.processEndGame( packetIndex, gameEndData );
	}


	public void processPacket( int packetIndex, ErrorCodeData errorData )
	{
		gameSession.processError( packetIndex, errorData );
	}


	public void processPacket( int packetIndex, GameAbilityUpdateData x )
	{
		gameSession.processGameAbilityUpdateData( packetIndex, x );
	}


//----------------- состояние, когда игрок участвует в пуле нашлись еще игроки ---------------------------------------

	public void processPacket( int packetIndex, PlayerStatusData playerStatusData )
	{
		// ALREADY_JOINED_POOL and unknown statuses only log an error and leave _state as it was.
		switch ( playerStatusData.Status ) 
		{
			case PlayerStatus.ALREADY_JOINED_POOL:
				Debug.LogErrorFormat( "ERROR: already joined pool: state={0}", _state );
				break;
			case PlayerStatus.JOINED_POOL:
				_state = State.joinedPool;
				break;
			case PlayerStatus.LEAVED_POOL:
				_state = State.authorized;
				break;
			default:
				Debug.LogError( "unknown status: " + playerStatusData.Status );
				break;
		}
	}


	public void processPacket( int packetIndex, GameAwaitData x )
	{
		// Keeps this packet's index and the battlefield and level from the current session data
		// inside the wrapper.
		_startGameData = new GameStartDataWrapper( x, _sessionData.battlefieldType, _sessionData.levelId, null, _isOnlineArena, packetIndex );

		SharedArmy localPlayer = ServerHelper.getPlayerForId( x, _myId );
		// The remote army is whichever slot is not local, e.g. if the local army is Player2, the
		// remote one is Player1.
		SharedArmy remotePlayer = ( ( localPlayer == x.Player2 ) ? x.Player1 : x.Player2 );
		// Matched by owner id: Player1Data when the remote owner is Player1Data's user, otherwise
		// Player2Data.
		RequestJoinArena remotePlayerArmyConfiguration = ( ( remotePlayer.OwnerID == x.Player1Data.UserID ) ? x.Player1Data : x.Player2Data );

		// Null when no unit in the list belongs to the remote owner; selectOpponentArmy receives
		// it as is.
		SharedArenaUnit remotePlayerGuard = x.Units.Find( (u) => u.OwnerID == remotePlayer.OwnerID );

		selectOpponentArmy( localPlayer, remotePlayer, remotePlayerArmyConfiguration, remotePlayerGuard );

		gameSession.processGameAwait( _startGameData );
	}


	public void processPacket( int packetIndex, GameStartData gameStartData )
	{
		_state = State.gameStarted;

		_startGameData.gameStartData = gameStartData;

		// _activePlayerId is updated only after this call, so during processStartGame it still
		// holds the old value (-1 on the first game).
		gameSession.processStartGame( packetIndex, _startGameData );

		_activePlayerId = gameStartData.TurnID;
	}


	public void processPacket( int packetIndex, SummonedUnitData x )
	{
		gameSession.processUnitSummon( packetIndex, x );
	}


	public void processPacket( int packetIndex, GameTurnData gameTurnData )
	{
		gameSession.processTurn( packetIndex, gameTurnData );
	}


	public void processPacket( int packetIndex, GameTurnStartData x )
	{
		// Unlike game start, the active player is updated before the session is told.
		_activePlayerId = x.TurnID;

		gameSession.processTurnStart( packetIndex, x );
	}


	public void processPacket( int packetIndex, GameTurnTimeoutData data )
	{
		_activePlayerId = data.TurnID;

		gameSession.processTurnTimeout( packetIndex, data );
	}


	public void processPacket( int packetIndex, UnitAttackResultData x )
	{
		// Attack results and custom events both become command objects tagged with packetIndex and
		// share the same processCustomCommand path.
		gameSession.processCustomCommand( DynamicUnitCommandDeserializer.createCommand( x, packetIndex ) );
	}
		
		
	//-----------------------

	public void processPacket( int packetIndex, UnitCustomEventData x )
	{
		gameSession.processCustomCommand( DynamicUnitCommandDeserializer.createCommand( x, packetIndex ) );
	}


	public void processPacket( int packetIndex, UnitsRemovedData x )
	{
		// One delete command per removed unit, in list order, all sharing this packet's index.
		for( int i=0 ; i < x.Units.Count ; i++ )
		{
			gameSession.processCustomCommand( DynamicUnitCommandDeserializer.createDeleteUnitCommand( x.Units[i], packetIndex ) );
		}
	}


	public void processPacket( int packetIndex, ChestUnitData x )
	{
		gameSession.processChestUnitData( packetIndex, x );
	}
		

	public void processPacket( int packetIndex, CloudInteractionResultData x ) 
	{
		gameSession.processCloudInteraction( packetIndex, x );
	}


	//-----------------------


	public void processPacket( int packetIndex, UsedAbilityData x )
	{
		gameSession.processUsedAbilityData( packetIndex, x );
	}


	public void processPacket( int packetIndex, HeroUsedAbilityData x )
	{
		gameSession.processHeroUsedAbilityData( packetIndex, x );
	}


	public void processPacket( int packetIndex, HeroEffectStopData x )
	{
		gameSession.processHeroEffectStopData( packetIndex, x );
	}


	public void processPacket( int packetIndex, TrapDamageDealtData x )
	{
		gameSession.processTrapDamageDealtData( packetIndex, x );
	}


	public void processPacket( int packetIndex, TrapCellEffectData x )
	{
		gameSession.processTrapCellEffectData( packetIndex, x );
	}


	public void processPacket( int packetIndex, StolenChipEffectData x )
	{
		gameSession.processStolenChipEffectData( packetIndex, x ); 
	}


	public void processPacket( int packetIndex, UnitEnteredTunnelData x )
	{
		gameSession.processUnitEnteredTunnelData( packetIndex, x );
	}


	public void processPacket( int packetIndex, SummonedTunnelData x )
	{
		gameSession.processSummonedTunnelData( packetIndex, x );
	}


//
// --------------------- common stuff -------------------------------
//

	protected enum State { disconnected, authorized, joinedPool, gameStarted, gameFinished }
}

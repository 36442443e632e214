/*
 * Starts game sessions and loads their level scenes. Local games are built straight from the
 * profile. Arena games run as a coroutine behind a waiting window: outside the tutorial they
 * connect, start a remote session and join a pool, falling back to a local arena simulation if any
 * step fails or times out, then show both players' stats and wait briefly before loading the
 * level.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using taltalia.enums;
using taltalia.interfaces;
using taltalia.network.data;
using UnityEngine;

public static class GameLauncher {
    /// <summary>
    /// Only SimpleGame looks up a map id from the current level; other modes pass -1.
    /// </summary>
    public static void startLocalGame(GameMode gameMode) {
        Debug.Log("startLocalGame: gameMode=" + gameMode);
        var mapId = -1;
        if (gameMode == GameMode.SimpleGame) {
            var level = Profile.instance.getLevel(Profile.instance.GameType, Profile.instance.CurrentLevelId);
            mapId = level.basedata.mapId;
        }

        var data = new SessionData(SessionType.local, gameMode, Profile.instance.GameType, Profile.instance.CurrentLevelId, mapId, null, null);
        SessionManager.instance.startSession(data);
        var session = SessionManager.instance.currentSession;
        session.startLevelForCurrentSession();
    }

    /// <summary>
    /// Must run as a coroutine because it yields once per frame while connecting and waiting; it
    /// ends either by loading the level or by closing the waiting window.
    /// </summary>
    public static IEnumerator startArena(int arenaId) {
        var window = App.instance.windowManager.PushWindow("WaitingWindow", WindowLayer.Top);
        var waitingWindow = window.Object.GetComponent<WaitingWindow>();
        var isTutor = Tutorial.inProgress;
        var protocol = NetProtocol.instance;

        var isOnlineGame = false;
        GameSession session = null;
        if (!isTutor) {
            var startTime = DateTime.Now;
            if (!protocol.isConnected) {
                // The connection attempt is given up after 2000 Ticks units, and the isConnected
                // check below then skips to the simulation.
                var connectStart = Ticks.ticks();
                Debug.Log("protocol.connect started");
                protocol.connect();
                while (!protocol.isConnected) {
                    if (Ticks.ticks() - connectStart > 2000) {
                        Debug.LogError("protocol.connect timed out");
                        break;
                    }
                    yield return null;
                }
            }

            if (protocol.isConnected) {
                Debug.Log("protocol connected");

                SessionManager.instance.startSession(new SessionData(SessionType.remote, GameMode.SimpleGame,
                    BattlefieldType.Arena, 9001, arenaId, null, null));
                session = SessionManager.instance.currentSession;
                Debug.Log("session started");
                yield return null;

                Debug.Log("join pool started");
                protocol.send(new IData[] {CommandFactory.joinPool(arenaId)});
                // The pool wait is Info.arenaWaiting minus the seconds already spent connecting,
                // counted down by frame time. It ends early once getPlayers is non-null, which the
                // session sets when game await data arrives.
                var searchOpponentTime = Info.arenaWaiting;
                var joinPoolWaiting = searchOpponentTime - ((DateTime.Now - startTime)
                    .Seconds);

                while (joinPoolWaiting > 0 && session.getPlayers() == null)
                {
                    joinPoolWaiting -= Time.deltaTime;
                    yield return null;
                }

                if (session.getPlayers() != null)
                {
                    Debug.Log("GameAwaitData recieved");
                    isOnlineGame = true;
                }
                else
                {
                    // On timeout the pool, session and connection are all dropped, and clearing
                    // session sends the code into the simulation fallback.
                    Debug.LogError("join pool timed out");
                    protocol.send(new IData[] {CommandFactory.leavePool()});
                    SessionManager.instance.stopCurrentSession();
                    protocol.disconnect();
                    session = null;
                }
            }
        }

        // There is no session here in the tutorial, after a failed connection, or after a pool
        // timeout.
        if (session == null) {
            session = startArenaSimulation(arenaId, Tutorial.getChipsPreset(), Tutorial.getEnemiesPreset());
        }
        yield return null;

        var awaitData = session.getGameAwaitData();
        var p = awaitData.Player1Data;
        // Win rate is WinCount * 100 / TotalGames in integer math, with zero games treated as one:
        // 7 wins of 20 shows 35.
        var totalGames = p.TotalGames != 0 ? p.TotalGames : 1;
        var localPlayerPower = GetPlayerPower(p);
        waitingWindow.SetPlayerParams(p.UserID, p.TowerUpgrade, localPlayerPower, p.WinCount * 100 / totalGames);
        p = awaitData.Player2Data;
        // A missing second player gets placeholder stats of one game and no wins, so its rate
        // shows 0.
        if (p == null)
            p = new RequestJoinArena {
                TotalGames = 1,
                WinCount = 0,
                TowerUpgrade = 1,
                Experience = 1
            };

        totalGames = p.TotalGames != 0 ? p.TotalGames : 1;
        var rivalPlayerPower = GetPlayerPower(p);
        waitingWindow.SetEnemyParams(p.UserID, p.TowerUpgrade, rivalPlayerPower, p.WinCount * 100 / totalGames);
        waitingWindow.showPlayersInfo();
        // Allows up to five seconds of frame time. The level loads only if no game end arrived
        // and, for an online game, the connection is still up; otherwise the window is closed.
        var maxWaitingTime = 5f;
        while (maxWaitingTime > 0 && session.getGameEndData() == null) {
            maxWaitingTime -= Time.deltaTime;
            yield return null;
        }

        if (session.getGameEndData() == null && (isOnlineGame && protocol.isConnected ||
            !isOnlineGame))
            session.startLevelForCurrentSession();
        else
            waitingWindow.PopWindow();
    }

    /// <summary>
    /// Adds Power * Count over the selected units, plus the hero's Power if there is one: units
    /// 10×3 and 5×2 with a hero of 25 give 65.
    /// </summary>
    static long GetPlayerPower(RequestJoinArena playerData) {
        long power = 0;
        for (var i = 0; i < playerData.SelectedUnits.Count; i++)
            power += playerData.SelectedUnits[i].Power * playerData.SelectedUnits[i].Count;
        if (playerData.SelectedHero != null)
            return playerData.SelectedHero.Power + power;
        return power;
    }

    static GameSession startArenaSimulation(int arenaId, ChipKind[] chipSequencePreset, TutorialEnemyInfo enemiesPreset) {
        Debug.LogWarning("start arena simulation");
        var data = new SessionData(SessionType.localArenaSimulation, GameMode.SimpleGame, BattlefieldType.Arena, 9001, arenaId, chipSequencePreset, enemiesPreset);
        SessionManager.instance.startSession(data);
        var session = SessionManager.instance.currentSession;
        return session;
    }
}

/*
 * Wraps a PhotonService in a scene-wide singleton that the rest of the client uses to connect,
 * disconnect and send packets. Start hands the configured address and app id to the service and
 * subscribes to its packet and status callbacks, so connect must not run before Start has.
 * Incoming packets and status changes pass on through the public handler fields, and isConnected
 * follows the last reported status.
 */
using System;
using UnityEngine;
using taltalia.interfaces;

/// <summary>
/// Основной класс для работы с сетью.<br/>
/// Через него посылаем пакеты, подключаемся/отключаемся, и т.д.
/// </summary>
public class NetProtocol : MonoBehaviour {
  private enum State {
    disconnected,
    connected,
    connectionLost
  }

  [SerializeField]
  PhotonService service;

  State _state = State.disconnected;

  /// <summary>
  /// Set in Awake and cleared in OnDestroy, so it is null while no NetProtocol is alive.
  /// </summary>
  public static NetProtocol instance { get; private set; }

  public PhotonServicePacketHandler OnPacketRecievedEvent;
  public PhotonServiceStatusHandler OnStatusChangedEvent;

  public bool isConnected { get { return _state == State.connected; } }

  #region MonoBehaviour

  void Awake() {
    instance = this;
  }

  void OnDestroy() {
    instance = null;
  }

  void Start() {
    ConnectionDesc connection = NetworkConfigurationAccessPoint.connection;
    // The address is built as ip:port; for example, ip "host" and port 4530 give "host:4530".
    service.init(String.Format("{0}:{1}", connection.ip, connection.port), NetworkConfigurationAccessPoint.appId);
    service.OnPacketRecieved += OnPacketRecieved;
    service.OnStatusChanged += OnStatusChanged;
  }

  void OnGUI() {
    if(!NetworkConfigurationAccessPoint.isProduction) {
      GUI.Label(new Rect(1, 1, 300, 50), "NOT PRODUCTION: " + NetworkConfigurationAccessPoint.connection);
    }
  }

  #endregion

  #region Public

  public void connect() {
    service.connect();
  }

  public void disconnect() {
    service.disconnect();
  }

  public void send(params IData[] dataArray) {
    service.SendData(dataArray);
  }

  #endregion

  #region Callbacks

  private void OnPacketRecieved(IData packet) {
    if(OnPacketRecievedEvent != null) {
      OnPacketRecievedEvent(packet);
    }
  }

  /// <summary>
  /// Any connected report sets the state to connected, and a report arriving while already
  /// connected only adds an error log. A disconnected report always returns the state to
  /// disconnected, and both cases are then forwarded as the plain flag.
  /// </summary>
  private void OnStatusChanged(bool isConnected) {
    if(isConnected) {
      if(_state == State.disconnected) {
        Debug.Log("NetProtocol: connected");
      } else if(_state == State.connectionLost) {
        Debug.LogErrorFormat("NetProtocol: not implemented: {0}, isConnected={1}", _state, isConnected);
      } else {
        Debug.LogErrorFormat("NetProtocol: wrong server state: {0}, isConnected={1}", _state, isConnected);
      }
      _state = State.connected;
    } else {
        Debug.Log("NetProtocol: disconnected");
      _state = State.disconnected;
    }

    if(OnStatusChangedEvent != null) {
      OnStatusChangedEvent(isConnected);
    }
  }

  #endregion
}

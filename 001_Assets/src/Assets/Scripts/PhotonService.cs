/*
 * Runs the Photon TCP connection. connect creates the serializer, the SharedCore, the listener and
 * the peer, and Update pumps the peer every frame. SendData and onDataRecieved move packets out
 * and in, logging each one. Incoming events travel from the listener to onDataRecieved, parseData
 * and PacketSerializer, then on to OnPacketRecieved. init must precede connect, and connect must
 * precede SendData, because the peer and core exist only after it runs.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using ExitGames.Client.Photon;

using taltalia;
using taltalia.network;
using taltalia.interfaces;

/**
 * handlers
 */
public delegate void PhotonServicePacketHandler(IData packet);
public delegate void PhotonServiceStatusHandler(bool isNetworkConnected);

/// <summary>
/// Основной класс для работы с фотоном, связи с сетью.<br/>
/// Грубо говоря, он умеет только: connect/disconnect/send. И пишет все свои действия.
/// </summary>
public class PhotonService : MonoBehaviour {
  PhotonServerListener listener;
  PhotonPeer peer;
  PacketSerializer _serializer;
  SharedCore _core;
  string _server,
        _appId;
  bool _isConnected;
  int _frame;

  public PhotonServicePacketHandler OnPacketRecieved;
  public PhotonServiceStatusHandler OnStatusChanged;

  public bool isConnected { get { return _isConnected; } }
    
  public void init(string server, string appId) {
    _server = server;
    _appId = appId;
  }

  public void connect() {
    Debug.Log("PhotonService.connect");
      
    _serializer = new PacketSerializer();
    _core = new SharedCore(_serializer);

    listener = new PhotonServerListener(this);
    peer = new PhotonPeer(listener, ConnectionProtocol.Tcp);
    // Connect only starts the attempt. The outcome arrives later through the listener's
    // OnStatusChanged, which depends on Update calling peer.Service.
    peer.Connect(_server, _appId);
  }

  public void disconnect() {
    if(peer != null) {
      peer.Disconnect();
      peer = null;
    }
  }

  /// <summary>
  /// Each item is logged as JSON with a time stamp, then sent as a custom operation. Its code comes
  /// from GetID and its parameters from BuildMe with the SharedCore, and the final false sends it
  /// unreliably.
  /// </summary>
  public void SendData(params IData[] dataArray) {
    foreach(var data in dataArray) {
      Debug.LogFormat("<color=green>send command ({2}): {0}: {1}</color>", data.GetType().Name, Json.ToJson(data, true), getTime());
      peer.OpCustom(data.GetID(), data.BuildMe(_core), false);
    }
  }

  /// <summary>
  /// Gives the Seconds part of the time since _startGameTime plus the frame count; for example, 75
  /// s after game start on frame 900 reads "15 (900)".
  /// </summary>
  private string getTime() {
    return string.Format("{0} ({1})", (DateTime.Now - _startGameTime).Seconds, _frame);
  }

  DateTime _startGameTime = DateTime.Now;

  /// <summary>
  /// A parse exception is logged and the packet dropped. A GameStartData resets the clock used by
  /// getTime before the packet is logged and forwarded.
  /// </summary>
  public void onDataRecieved(int code, Dictionary<byte, object> data) {
    IData packet = null;
    try {
      packet = parseData(code, data);
      if (packet is taltalia.network.data.GameStartData) {
        _startGameTime = DateTime.Now;
        Debug.LogFormat("Time reset to: {0}", _startGameTime);
      }
    } catch (Exception e) {
      Debug.LogException(e);
      Debug.LogFormat("OnEvent: cant parse packet for code={0}", code);
    }

    if (packet != null) {
      Debug.LogFormat("<color=blue>OnEvent ({3}): code={0}, {1}: {2}</color>", code, packet.GetType().Name, Json.ToJson(packet, true), getTime());
      if(OnPacketRecieved != null) {
        OnPacketRecieved(packet);
      }
    }
  }

  public void onStatusChange(StatusCode status) {
    Debug.Log("onStatusChange " + status);
    // отправить событие об изменении состояния подключения
    _isConnected = (status == StatusCode.Connect);

    if(OnStatusChanged != null) {
      OnStatusChanged(_isConnected);
    }
  }

  void Update() {
    if(peer != null) {
      peer.Service();
    }

    _frame++;
  }

  void OnDestroy() {
    disconnect();
  }

  /// <summary>
  /// The payload must sit under parameter key 1; without it the event yields null and is dropped.
  /// </summary>
  private IData parseData(int code, Dictionary<byte, object> parameters) {
    if(parameters.ContainsKey(1)) {
      byte[] data = parameters[1] as byte[];
      return _serializer.deserializeObject(code, data);
    }
    return null;
  }
}

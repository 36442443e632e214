/*
 * Receives the Photon peer's callbacks and forwards events and status changes to the owning
 * PhotonService. Operation responses and debug messages are only logged.
 */
using UnityEngine;

using ExitGames.Client.Photon;

/// <summary>
/// Класс-ретранслятор событий от фотоновского PhotonPeer
/// </summary>
public class PhotonServerListener : IPhotonPeerListener {
  private PhotonService service;
  private StatusCode status;

  public PhotonServerListener(PhotonService photonService) {
    service = photonService;
  }

  #region IPhotonPeerListener

  public void DebugReturn(DebugLevel level, string message) {
    Debug.Log("DebugLevel: " + level + " " + message);
  }

  public void OnEvent(EventData eventData) {
    service.onDataRecieved(eventData.Code, eventData.Parameters);
  }

  public void OnOperationResponse(OperationResponse operationResponse) {
    int operationID = operationResponse.OperationCode;
    // Operation responses are only logged: the byte length of parameter 1 is printed, and nothing
    // reaches the service.
    byte[] data = operationResponse.Parameters[1] as byte[];
    Debug.LogFormat("op-response: id:{0} data-len:{1} on {2}", operationID, data.Length, "fbId");
  }

  public void OnStatusChanged(StatusCode statusCode) {
    Debug.LogFormat("OnStatusChanged: statusCode={0}", statusCode);
    status = statusCode;
    service.onStatusChange(status);
  }

  #endregion
}

// Stand-in for the Photon client library (namespace ExitGames.Client.Photon, Photon3Unity3D.dll), only the
// members the game calls. The game's server is not part of this build, so no server ever answers:
// Connect reports a failed connection to the listener (OnStatusChanged(StatusCode.ExceptionOnConnect)) on the
// next Service() call, as the real peer reports its status changes there, and the client takes its offline path.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
    public enum ConnectionProtocol : byte { Udp = 0, Tcp = 1 }

    public enum DebugLevel : byte { ERROR = 1 }

    public enum StatusCode { ExceptionOnConnect = 1023, Connect = 1024, Disconnect = 1025 }

    public class EventData
    {
        public byte Code;
        public Dictionary<byte, object> Parameters;
    }

    public class OperationResponse
    {
        public byte OperationCode;
        public Dictionary<byte, object> Parameters;
    }

    public interface IPhotonPeerListener
    {
        void DebugReturn(DebugLevel level, string message);
        void OnEvent(EventData eventData);
        void OnOperationResponse(OperationResponse operationResponse);
        void OnStatusChanged(StatusCode statusCode);
    }

    public class PhotonPeer
    {
        readonly IPhotonPeerListener listener;
        string failedAddress;

        public PhotonPeer(IPhotonPeerListener listener, ConnectionProtocol protocolType)
        {
            this.listener = listener;
        }

        public bool Connect(string serverAddress, string applicationName)
        {
            failedAddress = serverAddress;
            return true;
        }

        public void Disconnect()
        {
            failedAddress = null;
        }

        public void Service()
        {
            if (failedAddress == null) return;
            string address = failedAddress;
            failedAddress = null;
            listener.DebugReturn(DebugLevel.ERROR, "no game server answers at " + address + " (not part of this build)");
            listener.OnStatusChanged(StatusCode.ExceptionOnConnect);
        }

        public bool OpCustom(byte customOpCode, Dictionary<byte, object> customOpParameters, bool sendReliable)
        {
            listener.DebugReturn(DebugLevel.ERROR, "OpCustom " + customOpCode + " not sent: not connected");
            return false;
        }
    }
}

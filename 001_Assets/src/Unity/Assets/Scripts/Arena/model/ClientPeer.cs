using taltalia.enums;
using taltalia.interfaces;

namespace ixdatra.network
{
    /// <summary>
    /// Соединение бойца с сервером: сюда арена отправляет пакеты (LocalServer - в процессе клиента)
    /// </summary>
    public interface ClientPeer
    {
        void SendData(params IData[] data);
        void SendError(ErrorCode err, int sub1, int sub2);
        void SetState(ixdatra.enums.PeerState state);
    }
}

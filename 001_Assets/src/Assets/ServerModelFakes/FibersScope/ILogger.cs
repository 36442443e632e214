// The logger of this fake of the Photon server SDK's logging (ExitGames.Logging, see LogManager.cs beside it):
// the members that LoggerAdapter implements and the server model's classes call.
namespace ExitGames.Logging
{
    public interface ILogger
    {
        void Info(string text);
        void InfoFormat(string text, params object[] args);
        void Warn(string text);
        void WarnFormat(string text, params object[] args);
        void Error(string text);
        void ErrorFormat(string text, params object[] args);
    }
}

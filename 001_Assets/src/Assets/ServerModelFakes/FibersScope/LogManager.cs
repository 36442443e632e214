/*
 * Supplies one shared logger that forwards info, warning and error messages, plain or formatted,
 * to Unity's Debug log at the matching level.
 */
namespace ExitGames.Logging
{
    public class LogManager
    {
        /// <summary>
        /// Every GetCurrentClassLogger call returns this same instance, whichever class asks.
        /// </summary>
        private static ILogger _logger = new LoggerAdapter();
        
        public static ILogger GetCurrentClassLogger()
        {
            return _logger;
        }
    }
    
    class LoggerAdapter : ILogger
    {
        public void Info(string text) {
            UnityEngine.Debug.Log(text);
        }

        /// <summary>
        /// Format strings follow string.Format rules, with args filling the numbered placeholders.
        /// </summary>
        public void InfoFormat(string text, params object[] args) {
            UnityEngine.Debug.LogFormat(text, args);
        }

        public void Warn(string text) {
            UnityEngine.Debug.LogWarning(text);
        }

        public void WarnFormat(string text, params object[] args) {
            UnityEngine.Debug.LogWarningFormat(text, args);;
        }

        public void Error(string text) {
            UnityEngine.Debug.LogError(text);
        }

        public void ErrorFormat(string text, params object[] args) {
            UnityEngine.Debug.LogErrorFormat(text, args);;
        }
    }
}

/*
 * Captures every Unity log message into the session log file and uploads queued log files to a
 * server. init creates one persistent LogManager, hooks Application.logMessageReceived and writes
 * a system dump. handleLog formats each message and, for anything beyond Log and Warning, queues
 * the current file in LogConfiguration and flushes it. Once enableToSendLogs supplies a coroutine
 * host, Update asks the scheduler for a file, and sendLog uploads one file at a time, retrying
 * until the upload succeeds. Lifecycle callbacks flush the buffer on pause, focus loss, quit and
 * destruction.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

namespace LogSupport {
    public class LogManager : MonoBehaviour {
        /// <summary>
        /// Evaluated once during type initialization, so later changes to the connection's cmsUrl
        /// do not reach it.
        /// </summary>
        private static readonly string logRecieverUrl = NetworkConfigurationAccessPoint.connection.cmsUrl + "logs/savelog.php";

        private LogConfiguration _configuration = new LogConfiguration();
        private SendLogScheduller _sheduler;
        private int _startTick;

        /// <summary>
        /// Used in uploaded file names until setUserId supplies a non-empty id.
        /// </summary>
        private string _userId = "noId";

        /// <summary>
        /// Stays true for the whole upload, including retries, so Update offers no second file
        /// meanwhile.
        /// </summary>
        private bool _isSending = false;

        private MonoBehaviour _coroutineHost;

        /// <summary>
        /// Static, so the numbering and the first-entry check carry over if the component is
        /// recreated.
        /// </summary>
        private static int _messagesWritten;
        private static LogManager __instance;

        public static LogManager instance {
            get {
                return __instance;
            }
        }

        public static void init() {
            if (__instance == null) {
                __instance = new GameObject("LogManager").AddComponent<LogManager>();
                DontDestroyOnLoad(__instance.gameObject);
                __instance.initImp();
            }
        }

        void initImp() {
            Logger.writeLine(string.Empty);

            // Hooked before the dump, so the dump passes through handleLog as the first entry,
            // which also creates the log file and codec.
            Application.logMessageReceived += handleLog;
            _startTick = Ticks.ticks();
            dumpSystemAndApplicationInfo();
        
            _configuration.load();
        }

        void OnDestroy() {
            // Clearing the instance lets a later init create a new manager.
            __instance = null;
            Logger.flush();

            Application.logMessageReceived -= handleLog;
        }

        void OnApplicationPause(bool isPaused) {
            if (isPaused) {
                Logger.flush();
            }
        }

        void OnApplicationFocus(bool isFocused) {
            if (!isFocused) {
                Logger.flush();
            }
        }

        void OnApplicationQuit() {
            Logger.flush();
        }

        public void setUserId(string id) {
            if (!string.IsNullOrEmpty(id)) {
                _userId = id;
            }
        }
    
        public void enableToSendLogs(MonoBehaviour coroutineHost) {
            _coroutineHost = coroutineHost;
            _sheduler = SendLogScheduller.create(_configuration);
        }

        void Update() {
            // The scheduler calls back only when it picks a file; sending needs enableToSendLogs
            // to have set both the scheduler and the coroutine host.
            if (_sheduler != null && !_isSending) {
                _sheduler.process((logFile) => {
                    _isSending = true;
                    _coroutineHost.StartCoroutine(sendLog(logFile));
                });
            }
        }

        void handleLog(string condition, string stacktrace, LogType type) {
            StringBuilder logEntry = new StringBuilder();
            if (_messagesWritten != 0) {
                logEntry.Append("\n\n");
            }

            int tick = Ticks.ticks() - _startTick;
            // Formatting runs twice: this pass fills the count and elapsed ticks and emits a
            // literal "({0})", then Logger.writeLine fills {0}, {1} and {2} with type, condition
            // and stack trace. Entry 5 at 120 ms as an error starts "5(Error), 120ms:". The
            // condition arrives as an argument, so braces in it are not parsed.
            logEntry.AppendFormat("{0}{2}, {1}ms:\n", _messagesWritten, tick, "({0})");

            if (type == LogType.Log) {
                logEntry.Append("{1}");
            } else {
                // Errors, assertions and exceptions queue the current file and write the buffer to
                // disk before this entry is added.
                if (type != LogType.Warning) {
                    _configuration.addLog(Logger.getFileName());
                    Logger.flush();

                    if (_sheduler != null) {
                        _sheduler.currentLogMarkedForSending();
                    }
                }
                logEntry.Append("{1}\nstacktrace:\n{2}");
            }
            Logger.writeLine(logEntry.ToString(), type, condition, stacktrace);

            _messagesWritten++;
        }

        IEnumerator sendLog(string logFile) {
            // Queued entries are bare file names; the full path is rebuilt under the logs folder.
            string logPath = Path.Combine(Logger.getLogsFolder(), logFile);
            // The uploaded name joins product name, version, user id and the log file name with
            // underscores.
            string fileName = string.Format("{0}_v{1}_{2}_{3}", Application.productName, Application.version, _userId,
                Path.GetFileName(logFile));
            string content = Logger.getLogContent(logPath);

            // An empty result, which LogCodecText also returns for a missing file, drops the entry
            // from the queue without uploading.
            if (!string.IsNullOrEmpty(content)) {
                // Yielding a frame before and after compression puts the read, the compression and
                // the first request in separate frames.
                yield return null;
                string compressed = compress(content);
                yield return null;

                while (true) {
                    WWWForm form = new WWWForm();
                    form.AddField("file", fileName);
                    // A null result from compress falls back to the raw text without the "cmpr"
                    // flag.
                    if (!string.IsNullOrEmpty(compressed)) {
                        form.AddField("data", compressed);
                        form.AddField("cmpr", "1");
                    } else {
                        form.AddField("data", content);
                    }

                    WWW www = new WWW(logRecieverUrl, form);
                    yield return www;

                    // Only a successful request removes the entry and deletes the file; on error
                    // the form is rebuilt and sent again every 30 seconds, with no retry limit.
                    if (string.IsNullOrEmpty(www.error)) {
                        _configuration.removeLog(logFile);
                        Logger.deleteLog(logPath);
                        _isSending = false;
                        break;
                    } else {
                        yield return new WaitForSeconds(30.0f);
                    }
                }
            } else {
                Debug.LogWarning("log file to send not found on disk: " + logPath);
                _configuration.removeLog(logFile);
                _isSending = false;
            }
        }

        void dumpSystemAndApplicationInfo() {
            Debug.Log(
                string.Format(
                    "Application:\n" +
                    "  bundleIdentifier: {0}\n" +
                    "  appVersion: {1}\n" +
                    "  unityVersion: {2}\n" +
                    "  genuine: {3}\n" +
                    "  genuineCheckAvailable: {4}\n" +
                    "  sandboxType: {21}\n" +
                    "  cachePath: {22}\n" +
                    "Platform:\n" +
                    "  platform: {5}\n" +
                    "  deviceModel: {6}\n" +
                    "  operatingSystem: {20}\n" +
                    "  deviceName: {7}\n" +
                    "  deviceType: {8}\n" +
                    "  processorCount: {9}\n" +
                    "  processorType: {10}\n" +
                    "  systemMemorySize: {11}\n" +
                    "  graphicsDeviceID: {12}\n" +
                    "  graphicsDeviceName: {13}\n" +
                    "  graphicsDeviceVendor: {14}\n" +
                    "  graphicsDeviceVendorID: {15}\n" +
                    "  graphicsDeviceVersion: {16}\n" +
                    "  graphicsMemorySize: {17}\n" +
                    "  screenSize = {18}x{19}\n" +
                    "  systemLanguage = {23}",
                    Application.bundleIdentifier, //0
                    Application.version,
                    Application.unityVersion,
                    Application.genuine,
                    Application.genuineCheckAvailable,
                    Application.platform,
                    SystemInfo.deviceModel,
                    SystemInfo.deviceName,
                    SystemInfo.deviceType,
                    SystemInfo.processorCount,
                    SystemInfo.processorType,
                    SystemInfo.systemMemorySize,
                    SystemInfo.graphicsDeviceID,
                    SystemInfo.graphicsDeviceName,
                    SystemInfo.graphicsDeviceVendor,
                    SystemInfo.graphicsDeviceVendorID,
                    SystemInfo.graphicsDeviceVersion,
                    SystemInfo.graphicsMemorySize,
                    Screen.width,
                    Screen.height,
                    SystemInfo.operatingSystem,
                    Application.sandboxType,
                    Application.temporaryCachePath,
                    Application.systemLanguage));
        }

        /// <summary>
        /// Returns base64 of the ZLIB bytes so they fit in a text form field, or null on failure;
        /// the error it logs passes through handleLog and so queues the current file.
        /// </summary>
        string compress(string data) {
            try {
                byte[] source = ZLIB.compressString(data);
                return Convert.ToBase64String(source);
            } catch (Exception ex) {
                Debug.LogError("compression exception: " + ex.Message);
            }

            return null;
        }
    }
}

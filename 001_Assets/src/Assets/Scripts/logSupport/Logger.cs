/*
 * Static front for writing the session log. The first non-empty writeLine names the file from the
 * current UTC time, creates the platform's codec and makes sure the logs folder exists; later
 * lines go into that codec's buffer. Flushing, reading and deleting all go through the same codec.
 */
using System;
using System.IO;
using UnityEngine;

namespace LogSupport {
    public class Logger {
        private static string _logFile;
        private static string _logPath;
        private static LogCodec _codec;

        public static void writeLine(string format, params object[] p) {
            // Empty formats return before the file is created, so such a call never starts a log.
            if (string.IsNullOrEmpty(format)) {
                return;
            }

            if (string.IsNullOrEmpty(_logFile)) {
                createFileName();
            }

            string line = string.Format(format, p) + Environment.NewLine;

            _codec.write(_logPath, line);
        }

        public static void flush() {
            _codec.flush(_logPath);
        }

        public static string getLogContent(string fileName) {
            return _codec.getContent(fileName);
        }

        public static void deleteLog(string fileName) {
            _codec.deleteLog(fileName);
        }

        public static string getFileName() {
            return _logFile;
        }

        public static string getLogsFolder() {
            return Path.Combine(Application.temporaryCachePath, "logs");
        }

        static void createFileName() {
            // The name is fixed for the session, which lets schedulers tell the current file apart
            // from queued ones.
            _logFile = DateTime.UtcNow.ToString("yyyy_MM_dd_hh_mm_ss") + ".log";
            _logPath = Path.Combine(getLogsFolder(), _logFile);

            _codec = LogCodecFactory.createCodec();
            _codec.init(_logPath);
        }
    }
}

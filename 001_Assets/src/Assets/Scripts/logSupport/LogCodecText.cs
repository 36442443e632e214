/*
 * Appends buffered lines to the log file as plain text and reads a file back whole, returning an
 * empty string when the file does not exist.
 */
using System.IO;

namespace LogSupport {
    public class LogCodecText : LogCodecFile {
        public override void flush(string file) {
            // Opening with append true adds to an existing file instead of replacing it.
            using (StreamWriter sw = new StreamWriter(file, true)) {
                for (int i = 0; i < _cacheUsed; i++) {
                    sw.WriteLine(_cache[i]);
                }

                _cacheUsed = 0;
            }
        }

        public override string getContent(string file) {
            if (!File.Exists(file)) {
                return string.Empty;
            }

            return File.ReadAllText(file);
        }
    }
}

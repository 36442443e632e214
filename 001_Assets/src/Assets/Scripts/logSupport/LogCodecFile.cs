/*
 * Base for log encoders that buffer up to 128 lines in memory under a lock and leave writing them
 * to disk, and reading them back, to subclasses through flush and getContent.
 */
using System;
using System.IO;
using UnityEngine;

namespace LogSupport {
    public abstract class LogCodecFile : LogCodec {
        protected string[] _cache = new string[128];
        protected int _cacheUsed;
        private UnityEngine.Object _cacheLock = new UnityEngine.Object();

        public void init(string file) {
            string directory = Path.GetDirectoryName(file);
            if (!Directory.Exists(directory)) {
                Directory.CreateDirectory(directory);
            }
        }

        public void deleteLog(string fileName) {
            File.Delete(fileName);
        }

        public void write(string file, string text) {
            lock(_cacheLock) {
                // A full buffer is flushed before the new line is stored; this relies on flush
                // resetting _cacheUsed to zero.
                if (_cacheUsed >= _cache.Length) {
                    flush(file);
                }

                _cache[_cacheUsed] = text;
                _cacheUsed++;
            }
        }

        public abstract string getContent(string file);
        public abstract void flush(string file);
    }
}

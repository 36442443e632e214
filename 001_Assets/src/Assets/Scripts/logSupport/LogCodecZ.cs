/*
 * Appends cached log lines to a file as zlib-compressed blocks, each preceded by its length as a
 * 4-byte int, and rebuilds the text by decompressing every block in file order.
 */
using System.IO;
using System.Linq;
using System.Text;

namespace LogSupport {
    public class LogCodecZ : LogCodecFile {
        public override void flush(string file) {
            using (Stream fileStream = new FileStream(file, FileMode.Append, FileAccess.Write)) {
                using (BinaryWriter sw = new BinaryWriter(fileStream)) {
                    // Only the first _cacheUsed entries go into the block.
                    byte[] bytes = ZLIB.compressStrings(_cache.Take(_cacheUsed).ToArray());
                    sw.Write(bytes.Length);
                    sw.Write(bytes);

                    // Resetting the count after writing lets the next flush start a fresh block.
                    _cacheUsed = 0;
                }
            }
        }

        public override string getContent(string file) {
            if (!File.Exists(file)) {
                return string.Empty;
            }

            StringBuilder content = new StringBuilder(8 * 1024);
            using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read)) {
                using (BinaryReader reader = new BinaryReader(fileStream)) {
                    int dataLeft = (int)fileStream.Length;
                    while (dataLeft > 0) {
                        int len = reader.ReadInt32();
                        byte[] source = reader.ReadBytes(len);
                        content.Append(ZLIB.decompressString(source));
                        // Each block consumes its bytes plus the 4-byte length prefix, so a
                        // 100-byte block reduces dataLeft by 104.
                        dataLeft -= len + 4;
                    }
                }
            }

            return content.ToString();
        }
    }
}

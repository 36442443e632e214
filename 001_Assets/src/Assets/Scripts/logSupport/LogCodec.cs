/*
 * Log storage by file name: init, write text, flush, read the content back, delete.
 */
namespace LogSupport {
    public interface LogCodec {
        void init(string file);
        void write(string file, string text);
        void flush(string file);
        string getContent(string file);
        void deleteLog(string fileName);
    }
}

using System.IO;

public interface FileSystemHandler
{
	bool isDirectoryExists(string path);
	void CreateDirectory(string directory);
	bool isFileExists(string path);
	void WriteAllText(string file, string text);
	void WriteAllBytes(string file, byte[] data);
	string ReadAllText(string file);
	byte[] ReadAllBytes(string file);
	void removeAllFilesInDirectory(string directory);
	void DeleteFile(string file);
	void Move(string oldPath, string newPath);
	Stream openRead(string file);
	Stream openWrite(string file);
	void closeWrite(Stream stream);
	void dump();
}

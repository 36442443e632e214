/*
 * Static front for file operations that forwards each call to one shared FileSystemHandler built
 * by FileSystemFactory. init must run before any other member, because none of them checks
 * _handler. Calling init again keeps the first handler. Going through this class lets the file
 * system behind it be replaced in one place.
 */
using UnityEngine;
using System.IO;

public class FileIO
{
	/// <summary>
	/// Shared by every static method and stays null until init runs.
	/// </summary>
	private static FileSystemHandler _handler;

	public static void init()
	{
		if (_handler == null)
		{
			_handler = FileSystemFactory.create ();
		}
	}

	public static bool isDirectoryExists(string path)
	{
		return _handler.isDirectoryExists(path);
	}

	public static void CreateDirectory (string directory)
	{
		_handler.CreateDirectory (directory);
	}

	public static bool isFileExists(string path)
	{
		return _handler.isFileExists(path);
	}

	public static void WriteAllText(string file, string text)
	{
		_handler.WriteAllText (file, text);
	}

	public static void WriteAllBytes(string file, byte[] data)
	{
		_handler.WriteAllBytes(file, data);
	}

	public static string ReadAllText(string file)
	{
		return _handler.ReadAllText (file);
	}

	public static byte[] ReadAllBytes(string file)
	{
		return _handler.ReadAllBytes(file);
	}

	public static void removeAllFilesInDirectory(string directory)
	{
		_handler.removeAllFilesInDirectory (directory);
	}

	public static void DeleteFile (string file)
	{
		_handler.DeleteFile (file);
	}

	public static void Move (string oldPath, string newPath)
	{
		_handler.Move (oldPath, newPath);
	}
	
	public static Stream openRead(string file)
	{
		return _handler.openRead(file);
	}

	public static Stream openWrite(string file)
	{
		return _handler.openWrite(file);
	}
	
	/// <summary>
	/// Counterpart to openWrite: it hands the stream back to the handler to be closed.
	/// </summary>
	public static void closeWrite(Stream stream)
	{
		_handler.closeWrite (stream);
	}

	public static void dump()
	{
		_handler.dump();
	}
}

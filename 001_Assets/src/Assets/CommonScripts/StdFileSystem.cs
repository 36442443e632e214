/*
 * FileSystemHandler that maps each call directly onto the System.IO File and Directory methods,
 * with no caching and no path rewriting. dump only logs a fixed message.
 */
using UnityEngine;
using System.IO;

public class StdFileSystem : FileSystemHandler
{
	public bool isDirectoryExists(string path)
	{
		return Directory.Exists(path);
	}

	public void CreateDirectory (string directory)
	{
		Directory.CreateDirectory (directory);
	}

	public bool isFileExists(string path)
	{
		return File.Exists(path);
	}

	public void WriteAllText (string file, string text)
	{
		File.WriteAllText (file, text);
	}

	public void WriteAllBytes (string file, byte[] data)
	{
		File.WriteAllBytes(file, data);
	}

	public string ReadAllText (string file)
	{
		return File.ReadAllText (file);
	}

	public byte[] ReadAllBytes(string file)
	{
		return File.ReadAllBytes(file);
	}

	/// <summary>
	/// Deletes only the files directly inside the directory; subdirectories and their contents are
	/// left in place.
	/// </summary>
	public void removeAllFilesInDirectory(string directory)
	{
		string[] files = Directory.GetFiles (directory);
		for (int i = 0; i < files.Length; i++)
		{
			File.Delete (files [i]);
		}
	}

	public void DeleteFile (string file)
	{
		File.Delete (file);
	}

	public void Move (string oldPath, string newPath)
	{
		File.Move (oldPath, newPath);
	}
	
	public Stream openRead(string file)
	{
		return File.OpenRead(file);
	}

	/// <summary>
	/// File.OpenWrite creates a missing file but does not truncate an existing one, so writing
	/// fewer bytes than before leaves the old trailing data.
	/// </summary>
	public Stream openWrite(string file)
	{
		return File.OpenWrite(file);
	}
	
	public void closeWrite(Stream stream)
	{
		// Accepts null, so callers can close without checking first.
		if (stream != null)
		{
			stream.Close ();
			stream.Dispose();
		}
	}

	public void dump()
	{
		Debug.Log("file system content: stub");
	}
}

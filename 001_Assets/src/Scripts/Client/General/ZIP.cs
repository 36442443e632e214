/*
 * Extracts a zip archive from disk into a target folder, streaming each entry through a 2048-byte
 * buffer into a file opened via FileIO. Every entry path is first resolved against the target and
 * checked by isInsideFolder, and any entry that would land outside the target is skipped with a
 * warning. Directory-only entries just create folders.
 */
using System;
using System.IO;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

public class ZIP
{
	public ZIP()
	{
	}

	public static bool decompressArchive (string zipFile, string decompressPath)
	{
		try
		{
			using(Stream s = FileIO.openRead(zipFile))
			using (ZipInputStream zipStream = new ZipInputStream(s))
			{
				int size;
				byte[] data = new byte [2048];

				ZipEntry entry;
				while ((entry = zipStream.GetNextEntry ()) != null)
				{
					// Entry names are relative, and their directory part is joined to
					// decompressPath, so "maps/a.bin" extracted into "out" gives folder "out/maps"
					// and file name "a.bin".
					string filePath = Path.Combine (decompressPath, Path.GetDirectoryName (entry.Name));
					string fileName = Path.GetFileName (entry.Name);

					// An entry whose name climbs out of the target, such as "../x.txt", resolves
					// outside decompressPath and is skipped rather than written.
					if (!isInsideFolder (decompressPath, Path.Combine (filePath, fileName)))
					{
						UnityEngine.Debug.LogWarning ("Skipping archive entry outside of target folder: " + entry.Name);
						continue;
					}

					// create directory
					if (filePath.Length > 0 && !FileIO.isDirectoryExists (filePath))
					{
						FileIO.CreateDirectory (filePath);
					}
						
					// An empty file name marks a directory entry, for which only the folder above
					// is created.
					if (fileName != String.Empty)
					{
						string fullPathToFile = Path.Combine (filePath, fileName);
						using (Stream fileWriter = FileIO.openWrite (fullPathToFile))
						{
							while (true)
							{
								// Read returns only the current entry's bytes and then 0 at its
								// end, so this loop copies exactly one entry.
								size = zipStream.Read (data, 0, data.Length);
								if (size > 0)
								{
									fileWriter.Write (data, 0, size);
								} else
								{
									break;
								}
							}
							FileIO.closeWrite (fileWriter);
						}
					}
				}
			}
			return true;
		} catch (Exception e)
		{
			// Any exception stops extraction, is logged and yields false, and files already
			// written stay on disk.
			UnityEngine.Debug.LogException(e);
		}
		return false;
	}

	private static bool isInsideFolder (string basePath, string path)
	{
		string separator = Path.DirectorySeparatorChar.ToString ();
		string baseFull = Path.GetFullPath (string.IsNullOrEmpty (basePath) ? "." : basePath);
		// A trailing separator on both paths makes the check compare whole folder names: base
		// "out/" is not a prefix of "out2/x/", while the base folder itself still counts as
		// inside.
		if (!baseFull.EndsWith (separator, StringComparison.Ordinal))
		{
			baseFull += separator;
		}
		// GetFullPath resolves "." and ".." segments on both paths before they are compared.
		string full = Path.GetFullPath (string.IsNullOrEmpty (path) ? "." : path);
		if (!full.EndsWith (separator, StringComparison.Ordinal))
		{
			full += separator;
		}
		return full.StartsWith (baseFull, StringComparison.Ordinal);
	}

	public static string createFolderNameForArchive (string archiveFile)
	{
		// Drops the last four characters, as for a ".zip" extension: "maps.zip" becomes "maps". A
		// string shorter than four characters makes Substring throw.
		return archiveFile.Substring (0, archiveFile.Length - 4);
	}
}

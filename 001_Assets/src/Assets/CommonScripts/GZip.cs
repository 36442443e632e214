/*
 * Streams a gzip file's decompressed bytes into a destination file in 2048-byte chunks, returning
 * true only if the copy finishes without an exception.
 */
using System;
using System.IO;

using ICSharpCode.SharpZipLib.GZip;

public class GZIP
{
    public static bool decompressArchive(string gzipFile, string destination)
	{
		Stream writeStream = FileIO.openWrite(destination);
		bool result = false;
		try
		{
			using (Stream stream = FileIO.openRead(gzipFile))
			{
				using (GZipInputStream gzipStream = new GZipInputStream(stream))
				{
					int bytes;
					byte[] data = new byte[2048];
					while (true)
					{
						bytes = gzipStream.Read(data, 0, data.Length);
						// Zero or fewer bytes marks the end of the decompressed data.
						if (bytes <= 0) break;

						writeStream.Write(data, 0, bytes);
					}
				}
			}
			result = true;
		}
		catch (Exception ex)
		{
			UnityEngine.Debug.LogException(ex);
		}

		// Reached both on success and after a logged exception.
		FileIO.closeWrite(writeStream);

		return result;
    }
}

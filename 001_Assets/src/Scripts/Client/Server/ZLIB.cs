/*
 * Wraps SharpZipLib's Deflater and Inflater to turn byte arrays and UTF-8 strings into
 * zlib-compressed bytes and back, collecting output in a MemoryStream 1024 bytes at a time.
 * compressStrings streams several strings into one compressed block, and dumpBytes logs a hex dump
 * for debugging.
 */
using System.IO;
using System.Text;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip.Compression;

/// <summary>
/// Compress and decompress data using the ZLIB approach.
/// </summary>
public class ZLIB
{
	public static byte[] compress(byte[] data)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			byte[] buffer = new byte[1024];
			Deflater def = new Deflater();
			def.SetInput(data);
			// Finish marks the input as complete, so Deflate keeps emitting until all data and the
			// stream end are flushed, and then returns 0.
			def.Finish();

			while (true)
			{
				int rl = def.Deflate(buffer);
				if (rl > 0)
				{
					stream.Write(buffer, 0, rl);
				} else
				{
					break;
				}
			}
			def.Reset();
			return stream.ToArray();
		}
	}

	public static byte[] compressString(string text)
	{
		byte[] data = Encoding.UTF8.GetBytes(text);
		return compress(data);
	}

	/// <summary>
	/// The strings go in order into one deflate stream, and Finish is called only after the last,
	/// so decompressing the result gives their concatenation: ["ab","c"] decompresses to "abc". An
	/// empty array gives zero bytes, not a compressed stream.
	/// </summary>
	public static byte[] compressStrings(string[] text)
	{
		if (text.Length == 0)
		{
			return new byte[0]; 
		}

		byte[] buffer = new byte[1024];
		Deflater def = new Deflater();
		int index = 0;

		def.SetInput(Encoding.UTF8.GetBytes(text[index++]));
		if (index == text.Length)
		{
			def.Finish();
		}

		using (var stream = new MemoryStream())
		{
			while (true)
			{
				int rl = def.Deflate(buffer);
				if (rl > 0)
				{
					stream.Write(buffer, 0, rl);
				}
				else if(def.IsNeedingInput && index < text.Length)
				{
					def.SetInput(Encoding.UTF8.GetBytes(text[index++]));
					if (index == text.Length)
					{
						def.Finish();
					}
				} else 
				{
					break;
				}
			}
			def.Reset();
			return stream.ToArray();
		}
	}

	public static byte[] decompress(byte[] data)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			byte[] buffer = new byte[1024];
			Inflater inf = new Inflater();
			inf.SetInput(data);

			while (true)
			{
				// Inflate returns 0 once the given data yields no more output, which ends the
				// loop.
				int rl = inf.Inflate(buffer);
				if (rl > 0)
				{
					stream.Write(buffer, 0, rl);
				} else
				{
					break;
				}
			}
			return stream.ToArray();
		}
	}

	public static string decompressString(byte[] data)
	{
		byte[] decompressed = decompress(data);
		return Encoding.UTF8.GetString(decompressed);
	}

	public static void dumpBytes(string title, byte[] data)
	{
		StringBuilder sb = new StringBuilder();
		// Example: title "pkt" with bytes 0x0A and 0xFF logs "pkt (2 bytes): 0A, FF".
		sb.AppendFormat("{0} ({1} bytes): ", title, data.Length);
		for (int i = 0; i < data.Length; ++i)
		{
			if (i != 0)
			{
				sb.Append(", ");
			}
			sb.Append(data[i].ToString("X2"));
		}
		Debug.Log(sb.ToString());
	}
}

/*
 * Gives MD5 digests as 32-character lowercase hex. The input is either a string's UTF-8 bytes or a
 * file's contents read through FileIO, and the file stream is read to its end.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class HashUtil
{
	public static string md5HexDigest(string text)
	{
		using (MD5 md5 = MD5.Create())
		{
			return toHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text)));
		}
	}

	public static string md5HexDigestfromFile(string path)
	{
		using (MD5 md5 = MD5.Create())
		using (Stream stream = FileIO.openRead(path))
		{
			return toHex(md5.ComputeHash(stream));
		}
	}

	private static string toHex(byte[] hash)
	{
		StringBuilder sb = new StringBuilder(hash.Length * 2);
		// "x2" gives two lowercase digits per byte, so 10 becomes 0a.
		foreach (byte b in hash) sb.Append(b.ToString("x2"));
		return sb.ToString();
	}
}

/*
 * Sets up the player's static auth identity: a uid kept in PlayerPrefs, created once from a hash
 * of the device identifier, a fixed key, and a 64-bit numeric form of the uid. init must run
 * before the properties are read, and isInit reports whether a uid is set.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Text;

public class AuthData
{
	private const string DEFAULT_AUTHKEY = "123";
	private const string KEY_UID = "authData_uid";

	public static string uid { get; set; }

	public static long numericUid { get; set; }

	public static string key { get; set; }

	public static void init()
	{
		bool isAnythingChanged = false;

		if (!PlayerPrefs.HasKey(KEY_UID))
		{
			PlayerPrefs.SetString(KEY_UID, generateGuestUID());
			isAnythingChanged = true;
		}

		if (isAnythingChanged)
		{
			// PlayerPrefs is flushed to disk only when a new uid was stored.
			PlayerPrefs.Save();
		}

		uid = PlayerPrefs.GetString(KEY_UID);
		key = DEFAULT_AUTHKEY;
		initNumericUid();

		Debug.LogFormat("Auth ids created: uid={0}, numericUid={1}", uid, numericUid);
	}

	public static bool isInit()
	{
		return !string.IsNullOrEmpty(uid);
	}

	private static string generateGuestUID()
	{
		return HashUtil.md5HexDigest(SystemInfo.deviceUniqueIdentifier);
	}

	private static void initNumericUid()
	{
		long numericUid;
		// A uid that parses as a long is used directly, and any other uid is reduced to 64 bits
		// from its MD5 hash.
		bool success = long.TryParse(uid, out numericUid);
		if (!success)
		{
			var hashFunc = new MD5CryptoServiceProvider();
			byte[] hash = hashFunc.ComputeHash (Encoding.UTF8.GetBytes(uid));

			numericUid = 0;
			for (int i = 0; i < hash.Length; ++i)
			{
				// Hash bytes 0 to 7 fill the eight byte lanes and bytes 8 to 15 XOR onto the same
				// lanes: hash[0]=0x01 and hash[8]=0x03 give a low byte of 0x02.
				int shift = (i & 7) * 8;
				numericUid ^= ((long)hash[i]) << shift;
			}
		}

		AuthData.numericUid = numericUid;
	}
}

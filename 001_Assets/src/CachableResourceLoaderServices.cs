using System.IO;
using System.Security.Cryptography;
using UnityEngine;

// The least of the client services (issue 6) that CachableResourceLoader, the CMS loader of the offline server, needs.

public static class Utils
{
  public static string GetCachedAssetsPath(string file)
  {
    return Path.Combine(Application.persistentDataPath, file);
  }
}

public static class ResourceLoader
{
  public static string loadText(string path)
  {
    TextAsset asset = Resources.Load<TextAsset>(path);
    return asset != null ? asset.text : null;
  }
}

public static class HashUtil
{
  public static string md5HexDigestfromFile(string file)
  {
    using (MD5 md5 = MD5.Create())
      return System.BitConverter.ToString(md5.ComputeHash(File.ReadAllBytes(file))).Replace("-", "").ToLowerInvariant();
  }
}

public static class CoroutineHostProvider
{
  public static MonoBehaviour defaultCoroutineHost;
}

public static class Json
{
  public static T ToObject<T>(string json)
  {
    return LitJson.JsonMapper.ToObject<T>(json);
  }

  public static string ToJson(object obj, bool prettyPrint = false)
  {
    return LitJson.JsonMapper.ToJson(obj);
  }
}

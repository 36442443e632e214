/*
 * Keeps a local cached copy of one text resource. Reads always come from the cache file, which is
 * seeded from bundled default content the first time. refreshFile downloads a new version in a
 * coroutine, runs the validators on it, and overwrites the cache only if they all pass. Validators
 * and the refresh handler use one convention: a null or empty string means success, and any other
 * string is the error message.
 */
using System;
using System.Collections;
using UnityEngine;
using Purchases;

public class CachableResourceLoader
{
  /// <summary>
  /// Returns null or empty when the text is acceptable; any other value is an error message that
  /// refreshFile hands back to its caller.
  /// </summary>
  public delegate string ContentValidator(string text);

  private readonly string _file;
  private readonly string _defaultContentLocation;
  private readonly ContentValidator _validator;

  public CachableResourceLoader(string file, string defaultContentLocation, ContentValidator validator)
	{
    _file = file;
    _defaultContentLocation = defaultContentLocation;
    _validator = validator;
	}
  
  /// <summary>
  /// If no cached file exists, the default is copied in first, so the returned text is always read
  /// from the cache path. The default content is never passed through the validator.
  /// </summary>
  public string getResourceContent()
  {
    string cachedContentLocation = Utils.GetCachedAssetsPath(_file);
    if (!FileIO.isFileExists(cachedContentLocation))
		{
      Debug.Log("cached file not found in location: " + cachedContentLocation);
      Debug.Log("default content will be used: " + _defaultContentLocation);
      copyDefaultDataToCache();
    }

    Debug.Log("content loaded from location: " + cachedContentLocation);
    return FileIO.ReadAllText(cachedContentLocation);
  }

  /// <summary>
  /// Runs on the shared default coroutine host, so this returns before the download finishes. The
  /// handler then receives null or empty on success, or the first error that occurred.
  /// </summary>
  public void refreshFile(string remoteContentLocation, Action<string> resultHandler = null, ContentValidator additionalValidator = null)
  {
    MonoBehaviour coroutineHost = CoroutineHostProvider.defaultCoroutineHost;
    coroutineHost.StartCoroutine(refreshFileImp(remoteContentLocation, resultHandler, additionalValidator));
  }

  public void deleteCachedFile()
  {
    string cachedContentLocation = Utils.GetCachedAssetsPath(_file);
    if (FileIO.isFileExists(cachedContentLocation))
    {
      FileIO.DeleteFile(cachedContentLocation);
    }
  }

  /// <summary>
  /// An empty string means nothing is cached, so callers can tell a missing cache apart from a real
  /// hash.
  /// </summary>
  public string getCachedFileHash()
  {
    string cachedContentLocation = Utils.GetCachedAssetsPath(_file);
    if (FileIO.isFileExists(cachedContentLocation))
    {
      return HashUtil.md5HexDigestfromFile(cachedContentLocation);
    }
    else
    {
      return string.Empty;
    }
  }

  private void saveTocache(string text)
  {
    string cachedContentLocation = Utils.GetCachedAssetsPath(_file);
    FileIO.WriteAllText(cachedContentLocation, text);
  }

  private IEnumerator refreshFileImp(string remoteContentLocation, Action<string> resultHandler, ContentValidator additionalValidator)
  {
    WWW www = new WWW(remoteContentLocation);
    yield return www;
    string error = www.error;
    if (string.IsNullOrEmpty(error))
    {
      string downloadedContent = www.text;

      // The additional validator runs first, and the instance validator runs only if it passed.
      // For example, if the additional validator returns "bad size", _validator is skipped, the
      // handler gets "bad size" and the cache is left unchanged.
      if (additionalValidator != null)
      {
        error = additionalValidator(downloadedContent);
      }

      if (string.IsNullOrEmpty(error))
      {
        error = _validator(downloadedContent);

        if (string.IsNullOrEmpty(error))
        {
          saveTocache(downloadedContent);
        }
      }
    }

    if (resultHandler != null)
    {
      resultHandler(error);
    }
  }

  private void copyDefaultDataToCache()
  {
    string defaultContent = ResourceLoader.loadText(_defaultContentLocation);
    saveTocache(defaultContent);
  }
}

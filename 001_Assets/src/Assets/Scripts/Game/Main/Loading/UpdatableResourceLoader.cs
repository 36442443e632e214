/*
 * Wraps a CachableResourceLoader so that a refresh reports a plain bool, which is true only when
 * the loader's error string is null or empty.
 */
using System;
using UnityEngine;

public class UpdatableResourceLoader
{
	private const string FILE_NOT_CHANGED = "file not change";

	private CachableResourceLoader _loader;

	public UpdatableResourceLoader(CachableResourceLoader loader)
	{
		_loader = loader;
	}

	public void refreshFile(string remoteContentLocation, Action<bool> resultHandler = null)
	{
		string cachedFileHash = _loader.getCachedFileHash();
		// The cached hash is appended with no separator added here.
		remoteContentLocation += cachedFileHash;
		Debug.Log("FULL URL: " + remoteContentLocation);
		_loader.refreshFile(remoteContentLocation, delegate(string error)
		{
			Debug.Log("error: " + error);
			if (resultHandler != null)
			{
				resultHandler(string.IsNullOrEmpty(error));
			}
		}, fileNotChangedDetector);
	}

	private static string fileNotChangedDetector(string text)
	{
		// Null text counts as no match; a match returns the marker string instead of an empty one.
		if (text != null && text.Contains("file not change"))
		{
			return "file not change";
		}
		return string.Empty;
	}
}

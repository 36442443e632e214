/*
 * Maps a sound URL to a file in a local sounds/ cache folder, named only by the URL's file name,
 * so the music loader can read from, fill or purge that cache.
 */
using UnityEngine;
using System.IO;

public static class SoundStreamingCache {

	public static string checkInCache(string soundUrl) {
		string filename = "sounds/" + System.IO.Path.GetFileName(soundUrl);
		string path = Utils.GetCachedAssetsPath(filename);

		if(FileIO.isFileExists( path )) {
			Debug.Log("USE CACHED: " + path);
			return Utils.GetCachedAssetsPathForWWW(filename);
		}

		return soundUrl;
	}

	public static void saveIfNotFromCache(string soundUrl, byte[] bytes) {
		// Only network URLs are saved; a URL that checkInCache already swapped for the cached path
		// skips the write.
		if(soundUrl.StartsWith("http")){
			string filename = "sounds/" + System.IO.Path.GetFileName(soundUrl);
			string path = Utils.GetCachedAssetsPath(filename);
			Debug.Log("SAVE TO CACHE: " + path);

			string directoryPath = System.IO.Path.GetDirectoryName(path);

			try {
				if(!FileIO.isDirectoryExists(directoryPath)) {
					FileIO.CreateDirectory(directoryPath);
				}

				FileIO.WriteAllBytes(path, bytes);
			} catch(IOException) {
				//ignore
			}
		}
	}

	internal static void deleteIfFromCache( string soundUrl ) {
		// Only a non-http URL can point into the cache, so only such a URL is deleted after a
		// failed load.
		if(!soundUrl.StartsWith("http")) {
			string filename = "sounds/" + System.IO.Path.GetFileName(soundUrl);
			string path = Utils.GetCachedAssetsPath(filename);

			if(FileIO.isFileExists(path)) {
				try {
					FileIO.DeleteFile(path);
				} catch(IOException) {
					// ignore
				}
			}
		}
	}
}

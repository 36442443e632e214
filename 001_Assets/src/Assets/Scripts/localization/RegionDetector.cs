/*
 * Returns the region of the language entry whose key matches the code, or 1 when none matches.
 */
using System;
using UnityEngine;

public static class RegionDetector {
    public static int getRegion(LanguageActiveInfo[] languages, string currentLanguageCode) {
        LanguageActiveInfo info = Array.Find(languages, x => x.key == currentLanguageCode);
        return info != null ? info.region : 1;
    }
}

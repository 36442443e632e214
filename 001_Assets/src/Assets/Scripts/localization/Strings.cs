/*
 * Holds the localized texts as a singleton. init stores the resource loader, then parses its XML
 * content into a Texts object and indexes each Text by Id. The indexer returns a text's version
 * for the language code captured at load or by UpdateLanguage, so init must run before any lookup
 * through instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using GameAssets;
using UnityEngine;

public class Strings {
    static Strings __instance;
    private string _language;
    private Dictionary<string, GameAssets.Text> _strings;

    private static CachableResourceLoader _resourceLoder;

    public static Strings instance {
        get {
            return __instance;
        }
    }

    public static void init(CachableResourceLoader resourceLoder) {
        _resourceLoder = resourceLoder;

        __instance = new Strings();
        __instance.loadLocalTextes();
    }

    public string this[string key] {
        get {
            GameAssets.Text txt;
            // A missing key does not throw: it logs an error and returns "NOT_FOUND_" plus the
            // key, e.g. "NOT_FOUND_UnitName99".
            if (_strings.TryGetValue(key, out txt)) {
                return txt.getText(_language);
            } else {
                Debug.LogError("string not found: key=" + key);
                return "NOT_FOUND_"+key;
            }
        }
    }

    private void loadLocalTextes() {
        _language = Language.getCurrentLanguageCode();

        _strings = new Dictionary<string, GameAssets.Text>(256);

        string xmlContent = _resourceLoder.getResourceContent();
        XmlSerializer xs = new XmlSerializer(typeof(Texts));
        using (var reader = new StringReader(xmlContent)) {
            Texts txts = (Texts)xs.Deserialize(reader);
            foreach (GameAssets.Text t in txts.Text) {
                // On a duplicate Id the first entry stays and later ones are only reported.
                if (!_strings.ContainsKey(t.Id)) {
                    _strings.Add(t.Id, t);
                } else {
                    Debug.LogError(string.Format("duplicate string key in local resources: id={0}", t.Id));
                }
            }
        }
    }

    /// <summary>
    /// Unlike loading, merging lets an incoming Text replace an existing one with the same Id.
    /// </summary>
    private void joinStrings(Texts textes) {
        foreach (GameAssets.Text t in textes.Text) {
            if (_strings.ContainsKey(t.Id)) {
                _strings[t.Id] = t;
            } else {
                _strings.Add(t.Id, t);
            }
        }
    }

    public void dump() {
        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("{0} : [", _language);
        foreach (var kvp in _strings) {
            sb.AppendFormat("{0} => {1}, ", kvp.Key, kvp.Value);
        }
        sb.Append("]");
        Debug.Log("localization: " + sb);
    }

    public Dictionary<string, string> getAllWithPrefix(string prefix) {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (var kvp in _strings) {
            // Values are resolved to the current language at call time, so the returned map does
            // not follow later language changes.
            if (kvp.Key.StartsWith(prefix)) {
                result.Add(kvp.Key, kvp.Value.getText(_language));
            }
        }

        return result;
    }

    public void UpdateLanguage() {
        // Only the language code is re-read; the texts themselves stay as loaded.
        _language = Language.getCurrentLanguageCode();
    }
}

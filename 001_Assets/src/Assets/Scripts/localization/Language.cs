/*
 * Decides which language code the localization uses: a code saved in PlayerPrefs wins, otherwise
 * the device's system language maps to a fixed code, with "en-us" as the fallback. Setting or
 * clearing the saved code raises OnLanguageChange so listeners can react; Strings keeps its own
 * copy of the code until its UpdateLanguage reads this again.
 */
using UnityEngine;

public class Language {
    private const string LANGUAGE_KEY = "lang";

    public static LanguageDel OnLanguageChange;

    public static string getCurrentLanguageCode() {
        // PlayerPrefs.GetString returns an empty string for a missing key, so empty means no saved
        // choice, the same state SetDefaultLanguage writes.
        string language = PlayerPrefs.GetString(LANGUAGE_KEY);
        if (language != string.Empty) {
            return language;
        }

        // Any system language not listed here gets "en-us".
        switch (Application.systemLanguage) {
            case SystemLanguage.English:
                return "en-us";
            case SystemLanguage.Russian:
                return "ru";
            case SystemLanguage.German:
                return "de-de";
            case SystemLanguage.Spanish:
                return "es-es";
            case SystemLanguage.Japanese:
                return "ja";
            case SystemLanguage.Chinese:
                return "zh-cn";
            case SystemLanguage.Korean:
                return "ko";
            case SystemLanguage.Italian:
                return "it-it";
            case SystemLanguage.French:
                return "fr-fr";
            case SystemLanguage.Turkish:
                return "tr";
            case SystemLanguage.Portuguese:
                return "pt-pt";
            case SystemLanguage.Dutch:
                return "nl-nl";
            case SystemLanguage.Polish:
                return "pl";
            case SystemLanguage.Thai:
                return "th";
            case SystemLanguage.Indonesian:
                return "id";
            case SystemLanguage.Swedish:
                return "sv-se";
            case SystemLanguage.Arabic:
                return "ar-sa";
            case SystemLanguage.Norwegian:
                return "no-no";
            case SystemLanguage.Danish:
                return "da";
            case SystemLanguage.Vietnamese:
                return "vi";
            case SystemLanguage.Finnish:
                return "fi";
            case SystemLanguage.Ukrainian:
                return "uk";
            default:
                return "en-us";
        }
    }

    public static void setLanguageCode(string language) {
        PlayerPrefs.SetString(LANGUAGE_KEY, language);
        OnLanguageChanged();
    }

    public static void SetDefaultLanguage() {
        // Storing an empty string rather than a code sends the next getCurrentLanguageCode back to
        // the system-language mapping.
        PlayerPrefs.SetString(LANGUAGE_KEY, string.Empty);
        OnLanguageChanged();
    }

    static void OnLanguageChanged() {
        // Skipped when no listener is attached, since invoking a null delegate would throw.
        if (OnLanguageChange != null) {
            OnLanguageChange();
        }
    }

    public delegate void LanguageDel();
}

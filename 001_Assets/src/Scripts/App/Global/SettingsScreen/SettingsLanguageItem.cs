/*
 * One entry in the language list, showing a flag, a short upper-case code and a selection frame
 * for one language. SetLanguage stores the language and, if it is not null, subscribes to language
 * changes and fills the UI. Pressing the item sets that language code, asks the app to update its
 * language and refreshes the frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsLanguageItem : MonoBehaviour
{
    [SerializeField]
    private Image _flagImage;

    [SerializeField]
    private Text _languageText;

    [SerializeField]
    private GameObject _selectedImage;

    private LanguageActiveInfo _language;

    public void SetLanguage(LanguageActiveInfo language)
    {
        _language = language;

        if (_language == null)
            return;

        Language.OnLanguageChange += CheckSelectionFrame;
        UpdateUI();
    }

    public void LanguagePressed()
    {
        Language.setLanguageCode(_language.key);
        App.instance.updateLanguage();
        CheckSelectionFrame();
    }

    private void UpdateUI()
    {
        _flagImage.sprite = SpriteLoader.instance.getSprite(SpriteType.flags, _language.key);
        _languageText.text = GetShortLanguageName().ToUpper();

        CheckSelectionFrame();
    }

    private string GetShortLanguageName()
    {
        // This keeps the characters before the first '-', so "pt-BR" gives "pt", shown as "PT"; a
        // key with no '-' is returned whole.
        var chars = _language.key.ToCharArray();
        string result = string.Empty;

        for (int i = 0; i < chars.Length; i++)
        {
            if(chars[i] == '-')
            {
                return result;
            }
            result += chars[i];
        }
        return result;
    }

    private void CheckSelectionFrame()
    {
        // The frame is shown only when this item's key equals the current language code.
        if (_selectedImage != null)
            _selectedImage.SetActive(Language.getCurrentLanguageCode() == _language.key);
    }
}

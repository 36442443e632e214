/*
 * Shows the current language's flag and opens the language selection panel. Start subscribes
 * UpdateUI to Language.OnLanguageChange so the flag follows later changes. ShowLanguages saves
 * this object's position and rotation along with a fixed 900 scale, then opens the panel. Until
 * the panel reports closing, LateUpdate writes that saved transform back every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsLanguage : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer _languageImage;

    private TransformOutsideElement _transformOutside;

    private bool _isPanelInvisible = true;

    /// <summary>
    /// Holds a snapshot of world position and rotation plus a fixed local scale, applied while the
    /// panel is open.
    /// </summary>
    private struct TransformOutsideElement
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale;
    }

    void Start()
    {
        Language.OnLanguageChange += UpdateUI;
        UpdateUI();
    }

    private void UpdateUI()
    {
        // With no flag renderer assigned, there is nothing to update.
        if (_languageImage == null)
            return;

        _languageImage.sprite = SpriteLoader.instance.getSprite(SpriteType.flags, Language.getCurrentLanguageCode());
    }

    public void ShowLanguages()
    {
        SetOutsideTranfom();

        InfoPanel panel = InfoPanelsManager.instance.ShowInfoPanel("LanguageSelectionPanel", transform);

        LanguageSelectionPanel languagePanel = panel.GetComponent<LanguageSelectionPanel>();

        languagePanel.OnPanelClosed += StopChangeSize;
        languagePanel.settingsLanguageItem = this;
        _isPanelInvisible = false;
    }

    private void SetOutsideTranfom()
    {
        _transformOutside.position = gameObject.transform.position;
        _transformOutside.rotation = gameObject.transform.rotation;
        // The scale is fixed at 900 on x and y and 0 on z, not copied from the current scale.
        _transformOutside.localScale = new Vector3(900, 900, 0);
    }

    private void StopChangeSize()
    {
        _isPanelInvisible = true;
    }

    void LateUpdate()
    {
        // LateUpdate runs after the frame's other updates, so the saved transform overrides any
        // change they made.
        if (_isPanelInvisible) return;

        UpdateTransformForOutsideButton();
    }

    private void UpdateTransformForOutsideButton()
    {
        gameObject.transform.position = _transformOutside.position;
        gameObject.transform.rotation = _transformOutside.rotation;
        gameObject.transform.localScale = _transformOutside.localScale;
    }
}

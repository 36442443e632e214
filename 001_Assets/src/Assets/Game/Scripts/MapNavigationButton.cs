/*
 * One episode button in a map navigation strip. SetupButton runs after Awake has cached the
 * transform. It loads every sprite in the navigation buttons resource folder, picks the stem,
 * selected and state sprites by name, tilts the stem by the button's position and sets the number
 * label. Open buttons get brown text, hidden ones get white text, and clicks reach OnClick
 * carrying the button's Id.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class MapNavigationButton : MonoBehaviour
{
    #region Serialized Variables

    [SerializeField]
    private Image stateImage;

    [SerializeField]
    private Image selectedImage;

    [SerializeField]
    private Image steakImage;

    [SerializeField]
    private Text mapNumber;

    [SerializeField]
    private Outline outlineComponent;

    #endregion

    #region Public Variables

    public event MapNavigationButtonEventHandler OnClick;
    public int Id { get; private set; }

    #endregion

    #region Private Variables

    private Transform transformComponent;

    private Color brownColor = new Color(69f / 255, 35f / 255, 0f / 255);

    private int angleModifier = 4;

    /// <summary>
    /// Minimum X anchor of the number label, keyed by Id. Only ids 1 to 3 are present, so any other
    /// Id makes SetupNumberText throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, float> mapNumberMinXAnchors 
        = new Dictionary<int, float>
        {
            { 1, 0.05f },
            { 2, 0.12f },
            { 3, 0.15f },
        };

    private const string imagesPath = "GUI/Map/Navigation Buttons";
    private const string steakKey = "steak";
    private const string selectedKey = "selected";
    private const string openKey = "open";
    private const string hiddenKey = "hidden";

    #endregion

    #region MonoBehaviour

    private void Awake()
    {
        transformComponent = GetComponent<Transform>();
    }

    #endregion

    #region Public Methods

    public void SetupButton(int id, int mapId, bool isOpen)
    {
        Id = id;

        Sprite[] sprites = Resources.LoadAll<Sprite>(imagesPath);

        float steakAngle = GetAngleOfSteak();

        steakImage.sprite = GetNeededSprite(string.Empty, sprites, steakKey);
        steakImage.rectTransform.localEulerAngles = new Vector3(0, 0, steakAngle);
        selectedImage.sprite = GetNeededSprite(Id.ToString(), sprites, selectedKey);
        SetupNumberText();

        // The button for the current map shows the selected overlay and is non-interactable, which
        // also turns its outline on; hidden buttons are never selectable.
        if (isOpen)
            Setup(brownColor, sprites, openKey, id == mapId, !(Id == mapId));
        else
            Setup(Color.white, sprites, hiddenKey, false, false);
    }

    public void OnButtonClick()
    {
        if(OnClick != null)
            OnClick(Id);
    }

    #endregion

    #region Private Methods

    private void Setup(Color color, Sprite[] sprites, 
                       string predicate, bool isSelected, 
                       bool isInteractible)
    {
        mapNumber.color = color;
        stateImage.sprite = GetNeededSprite(Id.ToString(), sprites, predicate);
        selectedImage.gameObject.SetActive(isSelected);
        GetComponent<Button>().interactable = isInteractible;
        outlineComponent.enabled = !isInteractible;
    }

    private Sprite GetNeededSprite(string id, Sprite[] sprites, string predicate)
    {
        // Returns the first sprite, in the order LoadAll gave them, whose name contains both
        // strings, or null when none does. An empty id matches every name, which is how the stem
        // sprite is found by "steak" alone.
        IEnumerable<Sprite> neededSprites = sprites.Where(x =>
                                               x.name.Contains(id) && x.name.Contains(predicate));

        if (neededSprites.Count() > 0)
            return neededSprites.ElementAt(0);
        else
            return null;
    }

    private float GetAngleOfSteak()
    {
        float parentY = transformComponent.parent.gameObject
            .GetComponent<RectTransform>().anchoredPosition.y;

        parentY *= angleModifier;

        // The slope is the local X over four times the parent's anchored Y. For example, X 100
        // with parent Y 50 gives 0.5, an atan of about 26.6 degrees, returned negated as -26.6. A
        // parent Y of 0 makes the float division give infinity, or NaN when X is also 0, rather
        // than throwing.
        float slope = transform.localPosition.x / parentY;

        float angle = Mathf.Atan(slope);

        angle *= -Mathf.Rad2Deg;

        return angle;
    }

    private void SetupNumberText()
    {
        mapNumber.text = string.Empty + Id;

        Vector2 anchors = mapNumber.rectTransform.anchorMin;
        anchors.x = mapNumberMinXAnchors[Id];

        mapNumber.rectTransform.anchorMin = anchors;
    }

    #endregion
}

/*
 * Drives one shop button for a ship ability. Its icon and level labels come from the ability level
 * stored in the profile, and an UpgradeDataSource on the same object handles upgrading. The buy
 * container slides between two positions with a tween that the arrow panel toggles. Level changes
 * are reported through OnAbilityLevelChanged and selection requests through OnAbilityItemSelect.
 * ShipYardLogic subscribes to both in its Awake, so raising the select event in Start puts an
 * ability the profile marks as selected back into a cell.
 */
using Holoville.HOTween;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Баттоны в магазине, которые можно приобрести
/// </summary>
public class ShipYardShopAbilityItemLogic : MonoBehaviour
{
    public ShipAbilityType AbilityType;
    
    private int abilityId
    {
        get
        {
            return (int)AbilityType;
        }
    }

    public Image AbilityIconImage;
    public Image BuyButtonImage;
    public Sprite[] AbilityIconsByLevels;

    public GameObject ShowEnableGO;
    public GameObject ShowDisableGO;
    public GameObject UpArrow;
    public GameObject DownArrow;
    
    public GameObject WhenSelectedActiveGO;
    public Text[] LevelTitleTexts;
    public Transform ButtonContainer;
    public Vector3 ShowContainerPosition;
    public Vector3 HideBuyContainerPosition;
    
    private bool _isBuyVisible;
    private UpgradeDataSource _dataSource;
    private Tweener _buttonsTweener;
    
    public event System.Action<ShipYardShopAbilityItemLogic> OnAbilityLevelChanged = a => { };

    public event System.Action<ShipYardShopAbilityItemLogic> OnAbilityItemSelect = a => { };

    private void Awake()
    {
        // _isBuyVisible is still false here, so the container always starts at the hidden
        // position.
        ButtonContainer.localPosition = _isBuyVisible ? ShowContainerPosition : HideBuyContainerPosition;
    }

    private void Start()
    {
        if (Profile.instance.shipYard.IsAbilitySelected(abilityId))
        {
            OnAbilityItemSelect.Invoke(this);
        }

        _dataSource = GetComponent<UpgradeDataSource>();
        _dataSource.setTarget((int)AbilityType);
        _dataSource.onUpgradeFinished += OnUpgradeFinished;

        UpdateButtonView();
    }

    private void OnDestroy()
    {
        _dataSource.onUpgradeFinished -= OnUpgradeFinished;
    }

    /// <summary>
    /// Hides the buy container once no further upgrade is possible; the level event lets
    /// ShipYardLogic refresh its cells and the preview.
    /// </summary>
    private void OnUpgradeFinished(UpgradeDataSource sender)
    {
        if (!_dataSource.isUpgradePosibe())
        {
            setBuyVisible(false);
        }

        UpdateButtonView();
        OnAbilityLevelChanged.Invoke(this);
    }

    private bool IsSelected
    {
        get
        {
            return Profile.instance.shipYard.IsAbilitySelected(abilityId);
        }
        set
        {
            Profile.instance.shipYard.SetAbilitySelected(abilityId, value);
        }
    }

    public Sprite CurrentIconSprite
    {
        get
        {
            return AbilityIconImage.sprite;
        }
    }

    private int AbilityLevel
    {
        get { return Profile.instance.shipYard.GetAbilityLevel(abilityId); }
        set { Profile.instance.shipYard.SetAbilityLevel(abilityId, value); }
    }

    /// <summary>
    /// Animates only when the value actually changes, but always stores the new flag.
    /// </summary>
    private void setBuyVisible(bool visible)
    {
        if (_isBuyVisible != visible)
        {
            SetButtonsVisible(visible);
        }
        _isBuyVisible = visible;
    }

    public int GetItemLevel()
    {
        return AbilityLevel;
    }

    public void OnIconPanelPress()
    {
        TrySelect();
    }

    public void OnArrowPanelPress()
    {
        setBuyVisible(!_isBuyVisible);        
        UpdateButtonView();
		SoundManager.instance.playEffect(SoundID.shipyardCostShow);
    }

    /// <summary>
    /// Only abilities above level 0 can be selected. This writes the profile flag and does not
    /// raise OnAbilityItemSelect.
    /// </summary>
    private void TrySelect()
    {
        if (AbilityLevel > 0)
        {
            Profile.instance.shipYard.SetAbilitySelected((int)AbilityType, true);
        }
    }

    private void UpdateButtonView()
    {
        // Icons are indexed by level, so AbilityIconsByLevels needs an entry for every level the
        // ability can reach.
        AbilityIconImage.sprite = AbilityIconsByLevels[AbilityLevel];

        var isUpgradePossible = _dataSource.isUpgradePosibe();
        ShowEnableGO.SetActive(isUpgradePossible);
        ShowDisableGO.SetActive(!isUpgradePossible);
        UpArrow.SetActive(!_isBuyVisible);
        DownArrow.SetActive(_isBuyVisible);

        WhenSelectedActiveGO.SetActive(IsSelected);

        // Labels show the level counting from one: a stored level 0 reads as 1.
        var levelAsString = (AbilityLevel + 1).ToString();
        foreach (var label in LevelTitleTexts)
        {
            label.text = levelAsString;
        }
    }

    private void SetButtonsVisible(bool isVisible)
    {
        if (_buttonsTweener != null)
        {
            _buttonsTweener.Kill();
            _buttonsTweener = null;
        }

        var showTime = 0.3f;
        var targetPos = isVisible ? ShowContainerPosition : HideBuyContainerPosition;

        // Duration scales with the distance left, so an interrupted slide keeps the same speed.
        // Example: halfway between the two positions the multiplier is 0.5 and the tween takes
        // 0.15 s.
        var showTimeMul = Vector3.Distance(ButtonContainer.localPosition, targetPos) / Vector3.Distance(ShowContainerPosition, HideBuyContainerPosition);
        _buttonsTweener = HOTween.To(ButtonContainer, showTimeMul * showTime, "localPosition", targetPos);
    }

    /// <summary>
    /// Stores the selection in the profile and refreshes the highlight.
    /// </summary>
    public void SetSelected(bool selected)
    {
        IsSelected = selected;
        UpdateButtonView();
    }
}

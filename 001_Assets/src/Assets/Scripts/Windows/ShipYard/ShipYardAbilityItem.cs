/*
 * A shipyard ability button driven by profile events. When the profile reports a selection or
 * upgrade for this ability type, or its UpgradeDataSource finishes an upgrade, UpdateComponents
 * reads the level and selection flag again and refreshes the icon, labels and arrows. The buy
 * container starts shown and slides down on its own after a delay staggered by hideIndex. Pressing
 * the show button toggles it while an upgrade is still possible. The up arrow bobs continuously.
 */
using Holoville.HOTween;

using UnityEngine;
using UnityEngine.UI;

public class ShipYardAbilityItem: MonoBehaviour
{
    public ShipAbilityType type;
    public Transform buttonContainer;
    public Image icon;
    public GameObject selectedIcon;
    public GameObject lockedIcon;
    public GameObject arrows;
    public GameObject arrowUp;
    public GameObject arrowDown;
    public GameObject levelIndicator;
    public Text levelValue;
    public int hideIndex;

    private UpgradeDataSource _dataSource;
    private bool isButtonVisible;
    private Tweener buttonTweener;
    private Vector3 showPos;
    private Vector3 hidePos;
    private Vector3 arrowUpPos;
    private float arrowUpAngle;

    void Start()
    {
        Profile.instance.shipYard.OnAbilitySelected += OnAbilitySelected;
        Profile.instance.shipYard.OnAbilityUpgraded += OnAbilityUpgraded;

        _dataSource = GetComponent<UpgradeDataSource>();
        _dataSource.setTarget((int)type);
        _dataSource.onUpgradeFinished += OnUpgradeFinished;

        showPos = new Vector3(0, -15, 0);
        hidePos = new Vector3(0, -135, 0);
        buttonContainer.localPosition = showPos;
        isButtonVisible = true;
        arrowUpPos = arrowUp.transform.localPosition;
        UpdateComponents();
        // Example: hideIndex 2 hides after 3 + 0.66 = 3.66 seconds, so the items hide one after
        // another.
        Invoke("Hide", 3 + (hideIndex * 0.33f));
    }

    private void OnDestroy()
    {
        Profile.instance.shipYard.OnAbilitySelected -= OnAbilitySelected;
        Profile.instance.shipYard.OnAbilityUpgraded -= OnAbilityUpgraded;
        _dataSource.onUpgradeFinished -= OnUpgradeFinished;
    }

    private void OnAbilitySelected(int abilityId, bool isSelected)
    {
        if ((int)type == abilityId)
        {
            UpdateComponents();
        }
    }

    private void OnAbilityUpgraded(int abilityId, int level)
    {
        if ((int)type == abilityId)
        {
            UpdateComponents();
        }
    }

    private void OnUpgradeFinished(UpgradeDataSource sender)
    {
        if (!_dataSource.isUpgradePosibe())
        {
            SetButtonVisible(false);
        }

        UpdateComponents();
    }

    public void OnShowButtonPress()
    {
        if (_dataSource.isUpgradePosibe())
        {
            SetButtonVisible(!isButtonVisible);
			SoundManager.instance.playEffect(SoundID.shipyardCostShow);
        }
    }
    
    public void OnSelectButtonPress()
    {
        Profile.instance.shipYard.SetAbilitySelected((int)type, true);
    }

    private void Hide()
    {
        SetButtonVisible(false);
    }

    private void SetButtonVisible(bool isVisible)
    {
        // Cancels the pending auto-hide so it cannot override a manual toggle later.
        CancelInvoke("Hide");

        if (buttonTweener != null)
        {
            buttonTweener.Kill();
            buttonTweener = null;
        }

        isButtonVisible = isVisible;
        var showTime = 0.3f;
        var targetPos = isButtonVisible ? showPos : hidePos;
        // Scales the 0.3 s duration by the share of the 120-unit path still to travel. For
        // example, going from y -75 to the hidden y -135 covers 60 units and takes 0.15 s.
        var showTimeMul = Vector3.Distance(buttonContainer.localPosition, targetPos) / Vector3.Distance(showPos, hidePos);
        buttonTweener = HOTween.To(buttonContainer, showTimeMul * showTime, "localPosition", targetPos);

        UpdateComponents();
    }

    private void UpdateComponents()
    {
        var level = Profile.instance.shipYard.GetAbilityLevel((int)type);
        // Sprite ids are the type number, an underscore, and the level.
        var id = (int)type + "_" + level;
        icon.sprite = SpriteLoader.instance.getSprite(SpriteType.shipAbilityIcon, id);
        // Only the Ship ability shows its level counting from one; the others show the stored
        // value.
        levelValue.text = (level + (type == ShipAbilityType.Ship ? 1 : 0)).ToString();
        selectedIcon.SetActive(Profile.instance.shipYard.IsAbilitySelected((int)type));

        if (lockedIcon != null)
        {
            // Level 0 counts as locked and hides the level indicator.
            lockedIcon.SetActive(level == 0);
            levelIndicator.SetActive(!lockedIcon.activeSelf);
        }

        // Once no upgrade is possible the arrows object is destroyed; later calls see it as null
        // and skip the arrow updates.
        if (arrows != null && !_dataSource.isUpgradePosibe())
        {
            Destroy(arrows);
        }

        if (arrows != null)
        {
            arrowUp.SetActive(!isButtonVisible);
            arrowDown.SetActive(isButtonVisible);
        }
    }

    private void Update()
    {
        if (arrowUp)
        {
            // Bobs the arrow up to 8 units above and below its start, at 180 degrees per second,
            // so one full cycle takes 2 seconds.
            arrowUp.transform.localPosition = arrowUpPos + new Vector3(0, 8 * Mathf.Sin(arrowUpAngle * Mathf.Deg2Rad));
            arrowUpAngle += 180 * Time.deltaTime;
        }
    }
}

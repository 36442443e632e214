/*
 * Follows the boss window's flow for a UnitProfile: setUnit runs before Start, then the
 * CompoundWidget is initialized, the UpgradeDataSource is bound and the events are subscribed. The
 * buy button is locked during upgrades and slot timers and unlocked when an upgrade finishes. The
 * level hint button is also re-evaluated each time the buy button reports an activation change.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeWindowContent : ScrollWindowContent
{
    const string UPGRADE_TIME_TITLE = "upgradeTimeTitle";

    [SerializeField] UnitInfoBaseWidget[] UnitInfoWidgets;
    [SerializeField] BuyButton buyButton;
    public GameObject upgradeLevelHintButton;
    public Text TimePanelTitle;
    public TimeSlotPanel timeSlotPanel;
    private UnitProfile _unit;
    private UpgradeDataSource _dataSource;
    private CompoundWidget _widgetContainer;
    /// <summary>
    /// Read by UnitAbilityWidget to choose the description. It depends on _unit, so it only has a
    /// value between setUnit and OnDestroy.
    /// </summary>
    public int unitAbilityID
    {
        get
        {
            return _unit._data.AbilityId;
        }
    }
    void Start()
    {
        TimePanelTitle.text = Strings.instance[UPGRADE_TIME_TITLE];
        _widgetContainer = new CompoundWidget(UnitInfoWidgets);
        _widgetContainer.Init(_unit);
        _dataSource = GetComponent<UpgradeDataSource>();
        _dataSource.setTarget(_unit);
        _dataSource.onUpgradeStarted += OnUpgradeStarted;
        _dataSource.onUpgradeFinished += OnUpgradeFinished;
		timeSlotPanel.OnSlotStartTime += StartSlotTime;
        updateTimerPanel();
        _widgetContainer.UpdateView();
        ShowTab(0);
        buyButton.activationEventHandler += updateHiddenButtons;
    }

    void StartSlotTime ()
    {
        buyButton.CanPressed(false);
    }

    public void setUnit(UnitProfile unit)
    { 
        _unit = unit;
    }

    void OnDestroy()
    {
		timeSlotPanel.OnSlotStartTime -= StartSlotTime;
        buyButton.activationEventHandler -= updateHiddenButtons;
        _dataSource.onUpgradeStarted -= OnUpgradeStarted;
        _dataSource.onUpgradeFinished -= OnUpgradeFinished;
        _unit = null;
    }

    private void OnUpgradeStarted(UpgradeDataSource sender)
    {
        buyButton.CanPressed(false);
        updateTimerPanel();
    }

    private void OnUpgradeFinished(UpgradeDataSource sender)
    {
        buyButton.CanPressed(true);
        _widgetContainer.UpdateView();
    }

    void updateTimerPanel()
    {
        GenericUpgradeData cl = _dataSource.currentLevelData();
        // Unlike the boss window, the cost comes from origData read as UnitInfo.UnitUpgrade, using
        // its CooldownCost.
        timeSlotPanel.setCooldownCost((int)((UnitInfo.UnitUpgrade)cl.origData).CooldownCost);
        timeSlotPanel.setTimeSlotById(cl.upgradeId);
    }

    void updateHiddenButtons(BuyButton sender, bool isActivated)
    {
        GenericUpgradeData cl = _dataSource.currentLevelData();
        // The hint shows only when the unit's level equals the town level, for example level 4 in
        // a level 4 town. At any other level it is hidden.
        upgradeLevelHintButton.SetActive(_unit.Level == Profile.instance.townLevel);
    }
}

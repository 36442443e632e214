/*
 * Runs the boss enslave window for a BossProfile that setUnit must supply before Start runs. Start
 * builds a CompoundWidget over the info widgets, binds the UpgradeDataSource to the boss, and
 * subscribes to its upgrade events and to the time slot panel. The buy button is locked while an
 * upgrade runs or a slot timer starts. When the upgrade finishes the button is unlocked and the
 * widgets redraw, and OnDestroy removes the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossEnslaveWindowContent : ScrollWindowContent
{
    const string UPGRADE_TIME_TITLE = "upgradeTimeTitle";
	[SerializeField] Text title;
	[SerializeField] Text TimePanelTitle;

    [SerializeField] UnitInfoBaseWidget[] UnitInfoWidgets;
    [SerializeField] TimeSlotPanel timeSlotPanel;
    [SerializeField] BossAbilityWidget[] abilityPanels;
	[SerializeField] BuyButton buyButton;

    private BossProfile _unit;
    private UpgradeDataSource _dataSource;
    private CompoundWidget _widgetContainer;
    public int[] unitAbilityID
    {
        get
        {
            return _unit.AbilityIds;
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

        // Each ability panel takes the id at its own index, so AbilityIds needs at least as many
        // entries as there are panels.
        for (int c = 0; c < abilityPanels.Length; c++)
        {
            abilityPanels[c].currentAbilityID = _unit.AbilityIds[c];
        }

        ShowTab(0);
    }

    public void setUnit(BossProfile unit)
    {
        _unit = unit;
    }

    void OnDestroy()
    {
        _dataSource.onUpgradeStarted -= OnUpgradeStarted;
        _dataSource.onUpgradeFinished -= OnUpgradeFinished;
        timeSlotPanel.OnSlotStartTime -= StartSlotTime;
        _unit = null;
    }

    void updateTimerPanel()
    {
		// The current level's origData is read as BossInfo, and its FastEnslavePrice, truncated to
		// an int, becomes the cooldown cost shown in the slot panel.
		GenericUpgradeData cl = _dataSource.currentLevelData();
		timeSlotPanel.setCooldownCost((int)((BossInfo)cl.origData).FastEnslavePrice);
        timeSlotPanel.setTimeSlotById(cl.upgradeId);
    }
            
	void StartSlotTime ()
	{
		buyButton.CanPressed(false);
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
}

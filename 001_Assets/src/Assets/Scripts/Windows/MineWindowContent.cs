/*
 * Shows one mine's status in a scroll window. The mine comes from the profile by the id in
 * windowData, an UpgradeDataSource targets it, and fillInfo writes the collection, capacity and
 * output labels. The labels are refreshed when an upgrade finishes or is paid, after a collect,
 * and when the followed mining TimeSlot completes or is cancelled. Each of these refreshes except
 * a finished upgrade also re-checks which TimeSlot to follow.
 */
using UnityEngine;
using UnityEngine.UI;

public class MineWindowContent : ScrollWindowContent
{
    public Text goldTitle, metalTitle, ProcessTitle;
    public Image[] miningResourceIcons;
    public Text nextValue, collectedValue, capacityValue, mineOutputValue, mineNextOutputValue;
    public ResourceButton collectButton;
    public TimeSlotPanel timeSlotPanel;
    public MineAnimationController MineAnimationController;

    private int levelId;
    private MineProfile mine;
    private TimeSlot _miningTimer;

    private UpgradeDataSource _dataSource;

    void Start ()
    {
        // windowData holds the mine's level id. setTarget and the upgrade subscription run before
        // the null check, so OnDestroy can always remove the handler.
        levelId = (int)windowData;
        mine = Profile.instance.GetMineById(levelId);
        _dataSource = GetComponent<UpgradeDataSource>();
        _dataSource.setTarget(mine);
        _dataSource.onUpgradeFinished += OnUpgradeFinished;

        if (mine != null)
        {
            MineAnimationController.SetMinesLevel(_dataSource.currentLevelData().level, true);
            // Tab 0 for gold mines, 1 for any other resource.
            ShowTab(mine.mineResource == ResourceKind.Gold ? 0 : 1);
            subscribeToMineTimer();
            fillInfo();
        }
        else
        {
            Debug.LogError("mine not found for level: " + levelId);
        }
    }

    void OnDestroy()
    {
        _dataSource.onUpgradeFinished -= OnUpgradeFinished;
        unsubscribeMineTimer();
    }

    /// <summary>
    /// Content depends only on the mine's resource, not on tabIndex: the matching title is shown
    /// and every icon gets that resource's small sprite.
    /// </summary>
    protected override void initContentForTab(int tabIndex)
    {
        goldTitle.gameObject.SetActive(mine.mineResource == ResourceKind.Gold);
        metalTitle.gameObject.SetActive(mine.mineResource == ResourceKind.Metal);
        Sprite sprite = SpriteLoader.instance.getSprite(SpriteType.resourceKindSmall, (int)mine.mineResource);
        for (int i = 0; i < miningResourceIcons.Length; i++)
            miningResourceIcons[i].sprite = sprite;
    }

    void OnUpgradeFinished(UpgradeDataSource sender)
    {
        fillInfo();
    }

    void fillInfo()
    {
        var data = _dataSource.currentLevelData();
        MineInfo.MineUpgrade d = (MineInfo.MineUpgrade)data.origData;
        collectButton.enableButton(mine.canCollect);
        // The slash ends this label so it reads together with capacityValue, e.g. "40/" followed
        // by "100".
        collectedValue.text = mine.collected + "/";
        capacityValue.text = d.capacity.ToString();
        nextValue.text = d.quantity.ToString();
        mineOutputValue.text = mine.actualUpgrade.output + "%";

        // At max level there is no next upgrade, so the next-output label is blanked.
        if (mine.level < mine.maxLevel)
        {
            mineNextOutputValue.text = mine.getUpgrade(mine.level + 1).output + "%";
        }
        else
            mineNextOutputValue.text = string.Empty;
    }

    public void OnUpgradePayed(SimpleProduct product)
    {
        MineAnimationController.SetMinesLevel(_dataSource.currentLevelData().level, false);
        subscribeToMineTimer();
        fillInfo();
    }

    public void OnCollectButtonClick()
    {
        mine.collect();
        subscribeToMineTimer();
        fillInfo();
    }

    void subscribeToMineTimer()
    {
        // The panel and handlers change only while mining. Handlers move only when the mine's
        // timeSlot is a different object, so repeated calls add no duplicate handlers.
        if (mine.isMiningNow)
        {
            timeSlotPanel.setTimeSlot(mine.timeSlot);
            if (_miningTimer != mine.timeSlot)
            {
                unsubscribeMineTimer();
                _miningTimer = mine.timeSlot;
                _miningTimer.OnComplete += OnTimeSlotComplete;
                _miningTimer.OnCancel += OnTimeSlotComplete;
            }
        }
    }

    void unsubscribeMineTimer()
    {
        if (_miningTimer != null)
        {
            _miningTimer.OnComplete -= OnTimeSlotComplete;
            _miningTimer.OnCancel -= OnTimeSlotComplete;
        }
    }

    /// <summary>
    /// Complete and cancel end the same way: detach from the finished slot, follow any new slot,
    /// then refresh the labels.
    /// </summary>
    private void OnTimeSlotComplete(TimeSlot timeSlot)
    {
        timeSlot.OnComplete -= OnTimeSlotComplete;
        timeSlot.OnCancel -= OnTimeSlotComplete;
        subscribeToMineTimer();
        fillInfo();
    }
}

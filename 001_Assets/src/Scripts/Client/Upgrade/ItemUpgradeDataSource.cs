/*
 * Adapts an ItemProfile to the generic upgrade interface, with a null item giving default data and
 * level 1. Each level's data comes from the item's upgrade table, priced in Gold and last at the
 * item's maxLevel. Swapping targets moves the level-change subscription and notifies
 * onTargetChange, and a level change is reported as upgrade finished.
 */
using UnityEngine;

public class ItemUpgradeDataSource : UpgradeDataSource
{
	private ItemProfile _item;

	public override void setTarget(object upgradeTarget)
	{
		ItemProfile item = (ItemProfile) upgradeTarget;
		if (_item != null)
		{
			_item.OnLevelChange -= OnLevelChange;
		}
		_item = item;
		if (_item != null)
		{
			_item.OnLevelChange += OnLevelChange;
		}
		if (onTargetChange != null)
		{
			onTargetChange(this);
		}
	}

	void OnDestroy()
	{
		if (_item != null)
		{
			_item.OnLevelChange -= OnLevelChange;
		}
	}

	public override GenericUpgradeData getLevelData(int level)
	{
		if (_item != null)
		{
			ItemInfo.ItemUpgradeParams info = _item.getUpgrade(level);
			return new GenericUpgradeData
			{
				upgradeId = _item.timeSlotId,
				level = level,
				price = new ResourceCount(ResourceKind.Gold, (int)info.price),
				isLast = (level == _item.info.maxLevel),
				origData = info
			};
		}
		return default(GenericUpgradeData);
	}

	public override int currentLevel()
	{
		return _item != null ? _item.level : 1;
	}

	public override bool isUpgradePosibe()
	{
		// Availability rests entirely on the item's canUpgrade; price and last level are not
		// checked here.
		return _item != null && _item.canUpgrade;
	}

	public override void upgrade()
	{
		if (_item != null)
		{
			_item.upgrade();
			callHandler(onUpgradeStarted);
		}
	}

	private void OnLevelChange(ItemProfile item)
	{
		callHandler(onUpgradeFinished);
	}
}

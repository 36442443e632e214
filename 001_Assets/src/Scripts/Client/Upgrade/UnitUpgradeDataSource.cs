/*
 * Adapts a UnitProfile to the generic upgrade interface; setTarget must run first. Each level is
 * priced from its upgrade entry in Gold, truncated to int, and is last at StatMaxLevel. upgrade
 * starts the unit's upgrade, and the level-change event is reported as upgrade finished.
 */
using UnityEngine;

public class UnitUpgradeDataSource : UpgradeDataSource
{
	private UnitProfile _unit;

	public override void setTarget(object upgradeTarget)
	{
		UnitProfile unit = (UnitProfile) upgradeTarget;
		if (_unit != null)
		{
			_unit.OnLevelChange -= OnLevelChange;
		}
		_unit = unit;
		if (_unit != null)
		{
			_unit.OnLevelChange += OnLevelChange;
		}
	}

	void OnDestroy()
	{
		if (_unit != null)
		{
			_unit.OnLevelChange -= OnLevelChange;
		}
	}

	public override GenericUpgradeData getLevelData(int level)
	{
		UnitInfo.UnitUpgrade info = _unit.getUpgrade(level);
		return new GenericUpgradeData
		{
			upgradeId = _unit.timeSlotId,
			level = level,
			price = new ResourceCount(ResourceKind.Gold, (int)info.Price),
			isLast = (level == _unit.StatMaxLevel),
			origData = info
		};
	}

	public override int currentLevel()
	{
		return _unit.Level;
	}

	public override bool isUpgradePosibe()
	{
		bool isEnoughResourcesToBuyUpgrade = Profile.instance.isEnoughResourcesToPay(currentLevelData().price);
		// All four must hold: a level below the last, no upgrade running, the unit's canUpgrade,
		// and enough resources for the current level's price.
		return !currentLevelData().isLast && !_unit.isUpgradeStarted && _unit.canUpgrade && isEnoughResourcesToBuyUpgrade;
	}

	public override void upgrade()
	{
		_unit.StartUpgrade();
		callHandler(onUpgradeStarted);
	}

	private void OnLevelChange(UnitProfile unit)
	{
		callHandler(onUpgradeFinished);
	}
}

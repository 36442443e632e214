/*
 * Adapts a MineProfile to the generic upgrade interface; setTarget must run first, since every
 * other member uses the mine without a null check. Each level reports the mine's current
 * upgradePrice, and the mine's level-change event is reported as upgrade finished.
 */
using UnityEngine;

public class MineUpgradeDataSource : UpgradeDataSource
{
	public MineProfile _mine;

	public override void setTarget(object upgradeTarget)
	{
		MineProfile mine = (MineProfile)upgradeTarget;
		if (_mine != null)
		{
			_mine.OnLevelChange -= OnLevelChange;
		}
		_mine = mine;
		if (_mine != null)
		{
			_mine.OnLevelChange += OnLevelChange;
		}
	}

	void OnDestroy()
	{
		if (_mine != null)
		{
			_mine.OnLevelChange -= OnLevelChange;
		}
	}

	public override GenericUpgradeData getLevelData(int level)
	{
		MineInfo.MineUpgrade mu = _mine.getUpgrade(level);
		// Example: levelId 3 at level 2 gives the upgradeId "Mine3.2.upgrade".
		return new GenericUpgradeData
		{
			upgradeId = "Mine" + _mine.levelId + "." + level + ".upgrade",
			level = level,
			price = _mine.upgradePrice,
			isLast = (level == _mine.maxLevel),
			origData = mu
		};
	}

	public override int currentLevel()
	{
		return _mine.level;
	}

	public override bool isUpgradePosibe()
	{
		// Needs a level below maxLevel and enough resources for the upgrade price.
		return !currentLevelData().isLast && Profile.instance.isEnoughResourcesToPay(currentLevelData().price);
	}

	public override void upgrade()
	{
		_mine.upgrade();
		callHandler(onUpgradeStarted);
	}

	private void OnLevelChange(MineProfile mine)
	{
		callHandler(onUpgradeFinished);
	}
}

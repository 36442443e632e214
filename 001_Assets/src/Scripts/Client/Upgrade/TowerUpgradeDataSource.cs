/*
 * Adapts a TowerProfile to the generic upgrade interface; setTarget must run before the other
 * members. Every level shows the tower's current upgradePrice and is last at StatMaxLevel,
 * canUpgrade alone decides availability, and the tower's level-change event is reported as upgrade
 * finished.
 */
using UnityEngine;

public class TowerUpgradeDataSource : UpgradeDataSource
{
	private TowerProfile _tower;

	public override void setTarget(object upgradeTarget)
	{
		TowerProfile tower = (TowerProfile) upgradeTarget;
		if (_tower != null)
		{
			_tower.OnLevelChange -= OnLevelChange;
		}
		_tower = tower;
		if (_tower != null)
		{
			_tower.OnLevelChange += OnLevelChange;
		}
	}

	void OnDestroy()
	{
		if (_tower != null)
		{
			_tower.OnLevelChange -= OnLevelChange;
		}
	}

	public override GenericUpgradeData getLevelData(int level)
	{
		TowerUpgradeInfo info = _tower.getUpgrade(level);
		// upgradeId holds only the level, for example "Tower4.upgrade" for level 4, so it is the
		// same for every tower.
		return new GenericUpgradeData
		{
			upgradeId = "Tower" + level + ".upgrade",
			level = level,
			price = _tower.upgradePrice,
			isLast = (level == _tower.StatMaxLevel),
			origData = info
		};
	}

	public override int currentLevel()
	{
		return _tower.Level;
	}

	public override bool isUpgradePosibe()
	{
		return _tower.canUpgrade;
	}

	public override void upgrade()
	{
		_tower.upgrade();
		callHandler(onUpgradeStarted);
	}

	private void OnLevelChange(TowerProfile tower)
	{
		callHandler(onUpgradeFinished);
	}
}

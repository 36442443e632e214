/*
 * Presents enslaving a boss as a two-level upgrade: level 1 while not enslaved and level 2, the
 * last, once enslaved. Every level reports the boss's enslavePrice, upgrade starts the
 * enslavement, and the boss's enslaved-change event is reported as upgrade finished. setTarget
 * must run before the other members, which use the boss without a null check.
 */
using UnityEngine;

public class BossEnslaveDataSource : UpgradeDataSource
{
	private BossProfile _unit;

	public override void setTarget(object upgradeTarget)
	{
		BossProfile unit = (BossProfile) upgradeTarget;
		if (_unit != null)
		{
			_unit.OnEnslavedChange -= OnLevelChange;
		}
		_unit = unit;
		if (_unit != null)
		{
			_unit.OnEnslavedChange += OnLevelChange;
		}
	}

	void OnDestroy()
	{
		if (_unit != null)
		{
			_unit.OnEnslavedChange -= OnLevelChange;
		}
	}

	public override GenericUpgradeData getLevelData(int level)
	{
		return new GenericUpgradeData
		{
			upgradeId = _unit.timeSlotId,
			level = level,
			price = _unit.enslavePrice,
			isLast = (level == 2),
			origData = _unit.Data
		};
	}

	public override int currentLevel()
	{
		return _unit.Enslaved ? 2 : 1;
	}

	public override bool isUpgradePosibe()
	{
		// Allowed only at level 1 and while no upgrade is already running.
		return !currentLevelData().isLast && !_unit.isUpgradeStarted;
	}

	public override void upgrade()
	{
		_unit.StartUpgrade();
		callHandler(onUpgradeStarted);
	}

	private void OnLevelChange(BossProfile unit)
	{
		callHandler(onUpgradeFinished);
	}
}

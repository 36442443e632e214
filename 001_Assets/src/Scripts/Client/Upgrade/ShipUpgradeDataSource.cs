/*
 * Adapts a ship-yard ability, identified by an int id, to the generic upgrade interface. The
 * maximum level is the highest level among the Info.docks entries with that id. Upgrades go
 * through the ship yard, and its ability-upgraded event, filtered by id, is reported as upgrade
 * finished.
 */
using System;
using UnityEngine;

public class ShipUpgradeDataSource : UpgradeDataSource
{
	private int _abilityId;
	private int _maxLevel;

	public override void setTarget(object upgradeTarget)
	{
		this._abilityId = (int)upgradeTarget;
		detectMaxLevel();
		Profile.instance.shipYard.OnAbilityUpgraded += OnAbilityUpgraded;
	}

	void OnDestroy()
	{
		Profile.instance.shipYard.OnAbilityUpgraded -= OnAbilityUpgraded;
	}

	private void detectMaxLevel()
	{
		// With no matching entries, _maxLevel keeps its previous value.
		DockInfo[] allLevels = Array.FindAll(Info.docks, x => x.id == _abilityId);
		if (allLevels.Length > 0)
		{
			Array.Sort(allLevels, (x, y) => x.level - y.level);
			_maxLevel = allLevels[allLevels.Length - 1].level;
		}
	}

	public override int currentLevel ()
	{
		return Profile.instance.shipYard.GetAbilityLevel (_abilityId);
	}

	public override GenericUpgradeData getLevelData (int level)
	{
		// Below the maximum the shown price is the next level's: with levels 1 to 3, level 1 shows
		// level 2's price and level 3 shows its own. Ability 4 at level 2 gets the upgradeId
		// "dock4_2.up".
		DockInfo dockInfo = Info.getDockInfo(_abilityId, level);
		return new GenericUpgradeData {
			upgradeId = string.Format("dock{0}_{1}.up", _abilityId, level),
			level = level,
			isLast = (level == _maxLevel),
			origData = dockInfo,
			price = (level == _maxLevel) ? dockInfo.price : Info.getDockInfo(_abilityId, level+1).price
		};
	}

	public override bool isUpgradePosibe ()
	{
		return !currentLevelData ().isLast;
	}

	public override void upgrade()
	{
		Profile.instance.shipYard.upgradeAbility(_abilityId);
		callHandler(onUpgradeStarted);
	}

	private void OnAbilityUpgraded(int abilityId, int level)
	{
		if (abilityId == _abilityId)
		{
			callHandler(onUpgradeFinished);
		}
	}
}

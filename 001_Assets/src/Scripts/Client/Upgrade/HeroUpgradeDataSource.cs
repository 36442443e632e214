/*
 * Adapts a HeroProfile to the generic upgrade interface and tolerates a null hero, returning
 * default data and level 1. Level data comes from the hero's upgrade table with its price in Gold.
 * Changing the target notifies onTargetChange, and the hero's level-change event is reported as
 * upgrade finished.
 */
using UnityEngine;

public class HeroUpgradeDataSource : UpgradeDataSource
{
	private HeroProfile _hero;

	[SerializeField] private BuyButton buyButton;

	public override void setTarget(object upgradeTarget)
	{
		HeroProfile hero = (HeroProfile) upgradeTarget;
		if (_hero != null)
		{
			_hero.OnLevelChange -= OnLevelChange;
		}
		_hero = hero;
		if (_hero != null)
		{
			_hero.OnLevelChange += OnLevelChange;
		}
		if (onTargetChange != null)
		{
			onTargetChange(this);
		}
	}

	void OnDestroy()
	{
		if (_hero != null)
		{
			_hero.OnLevelChange -= OnLevelChange;
		}
	}

	public override GenericUpgradeData getLevelData(int level)
	{
		if (_hero != null)
		{
			HeroUpgradeInfo info = _hero.getUpgrade(level);
			// The price is truncated to int Gold, and the level equal to StatMaxLevel is the last.
			return new GenericUpgradeData
			{
				upgradeId = _hero.timeSlotId,
				level = level,
				price = new ResourceCount(ResourceKind.Gold, (int)info.price),
				isLast = (level == _hero.StatMaxLevel),
				origData = info
			};
		}
		return default(GenericUpgradeData);
	}

	public override int currentLevel()
	{
		return _hero != null ? _hero.Level : 1;
	}

	public override bool isUpgradePosibe()
	{
		if (_hero != null && buyButton != null)
		{
			// Besides answering, this keeps the buy button pressable only while the hero has no
			// cooldown time slot.
			buyButton.CanPressed(_hero.cooldownTimeSlot == null);
		}
		// All four are needed: a hero, canUpgrade, enough resources for the current level's price,
		// and no cooldown.
		return _hero != null && _hero.canUpgrade && Profile.instance.isEnoughResourcesToPay(currentLevelData().price) && _hero.cooldownTimeSlot == null;
	}

	public override void upgrade()
	{
		if (_hero != null)
		{
			_hero.upgrade();
			callHandler(onUpgradeStarted);
		}
	}

	private void OnLevelChange(HeroProfile hero)
	{
		callHandler(onUpgradeFinished);
	}
}

/*
 * Marks a unit as carrying a map chest. The chest object is hidden while the unit heads to its
 * base. Once the active unit stands there, it queues one attack command aimed at the chest's unit
 * id. If the unit dies first, the death handler shows the chest again at the carrier's x position
 * and ends the effect by zeroing timeLeft. ChestMapAbility creates this effect in collectChest and
 * ends it in useChest.
 */
using UnityEngine;

public class ChestCarrier : BaseUnitBufEffect
{
	private ChestMapAbility _chest;
	private bool _isUseCommandSent = false;

	public ChestCarrier(DynamicUnit unit, GameObject effectPrefab, ChestMapAbility chest, int chestId) : base (0f, unit, effectPrefab)
	{
		// Raises timeLeft by one from the zero duration passed to the base. The effect is ended by
		// setting timeLeft back to zero, in DropDownChest and in ChestMapAbility.useChest.
		timeLeft++;

		_chest = chest;
		_chest.gameObject.SetActive(false);

		// Removed again in OnTerminate, so the drop handler cannot fire after the effect is gone.
		unit.OnUnitDeath += DropDownChest;
	}

	public override ConcreteBufType type
	{
		get
		{
			return ConcreteBufType.ChestEffectBuf;
		}
	}

	public override void Use()
	{
		base.Use();
		unit.UnitAttackPower = 0;
		unit.setState(UnitState.gotoBase);
	}

	public override void BufUpdate()
	{
		base.BufUpdate();
		if (!unit.isPassiveMode && unit.state == UnitState.stayOnBase)
		{
			unit.setState(UnitState.idleWithoutRun);
			// The flag keeps the chest attack command from being queued again on later frames
			// while the unit stays on its base.
			if (!_isUseCommandSent)
			{
				_isUseCommandSent = true;
				unit.addSpecialAttackCommand(new DynamicUnitCommandAttack(_chest.getUnitId(), unit.attackType));
			}
		}
	}

	private void DropDownChest(BaseUnit baseUnit)
	{
		_chest.gameObject.SetActive(true);
		_chest.chestDropped(unit.transform.position);
		timeLeft = 0f;
	}

	public override void OnTerminate()
	{
		unit.OnUnitDeath -= DropDownChest;
		Animator animator = effectObject.GetComponentInChildren<Animator>();
		if (animator)
		{
			animator.SetTrigger("End");
			EffectController cnt = animator.GetBehaviour<EffectController>();
			// The unit is reset and the effect object destroyed only when the End animation
			// reports its end event.
			cnt.OnEnd = (type) => {
				if (type == AnimatorEventType.end)
				{
					unit.resetUnit();
					Object.Destroy(effectObject);
				}
			};
		}
	}
}

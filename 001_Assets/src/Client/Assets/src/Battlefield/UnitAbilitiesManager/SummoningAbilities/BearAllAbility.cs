/*
 * Runs a three-state loop on each AI tick that hands beer buffs to nearby allies. While unbuffed
 * allies are within 3.5 on x, the unit idles in place. When the nearest ally is within attack
 * distance and lacks the buff, it plays SpecialAttack, queues a give-beer command and waits out
 * the skill's CD. With no such allies, it goes back to running. giveBeerToUnit applies the buff
 * when the command arrives and skips units that already have one.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class BearAllAbility : UnitAbility
{
	const float BEAR_ABILITY_RANGE = 3.5f;
	List<DynamicUnit> aliesInRange = new List<DynamicUnit>();

	/// <summary>
	/// The skill's CD value, copied into _delayLeft each time the cooldown state starts.
	/// </summary>
	float _cooldown;

	private const int STATE_GIVE_BEER = 0;
	private const int STATE_GIVE_BEER_COOLDOWN = 1;
	private const int STATE_NO_UNITS = 2;

	int _state;
	float _delayLeft;

	protected override void OnInitialize()
	{
		base.OnInitialize();

		_cooldown = ability.GetValue("CD");

		setInitialState();
		unit.OnUnitAI += OnUnitAI;
	}

	private void setInitialState()
	{
		activateState(haveAlyUnits() ? STATE_GIVE_BEER : STATE_NO_UNITS);
	}

	private void OnUnitAI()
	{
		switch (_state)
		{
			case STATE_GIVE_BEER:
				{
					if (haveAlyUnits())
					{
						DynamicUnit giveTarget = detectUnit();
						if (giveTarget != null)
						{
							unit.PlayCustomState("SpecialAttack");
							unit.addCommand(new DynamicUnitCommandGiveBeer(giveTarget.instanceId), true);
							activateState(STATE_GIVE_BEER_COOLDOWN);
						}
					}
					else
					{
						activateState(STATE_NO_UNITS);
					}
					break;
				}
			case STATE_GIVE_BEER_COOLDOWN:
				{
					// If allies are lost, the state switches to STATE_NO_UNITS. When they
					// reappear, it goes straight to giving and skips the rest of the cooldown.
					if (haveAlyUnits())
					{
						// Example: a CD of 3 lasts about 180 AI ticks at 60 frames per second, if
						// OnUnitAI runs once per frame.
						_delayLeft -= Time.deltaTime;
						if (_delayLeft <= 0)
						{
							activateState(STATE_GIVE_BEER);
						}
					}
					else
					{
						activateState(STATE_NO_UNITS);
					}
					break;
				}
			case STATE_NO_UNITS:
				{
					if (haveAlyUnits())
					{
						activateState(STATE_GIVE_BEER);
					}
					break;
				}
		}
	}

	private void activateState(int state)
	{
		switch (state)
		{
			case STATE_GIVE_BEER:
				{
					unit.addChangeStateCommand(UnitState.idleWithoutRun);
					break;
				}
			case STATE_GIVE_BEER_COOLDOWN:
				{
					_delayLeft = _cooldown;
					break;
				}
			case STATE_NO_UNITS:
				{
					unit.addChangeStateCommand(UnitState.run);
					break;
				}
		}
		// Entry actions run even when the requested state is already the current one.
		_state = state;
	}

	public void giveBeerToUnit(DynamicUnitCommandGiveBeer cmd)
	{
		DynamicUnit alyUnit = (DynamicUnit)Game.instance.findUnitBuyInstanceId(cmd.targetInstanceId);
		if (alyUnit != null && !alyUnit.HasEffect(ConcreteBufType.BeerBuf))
		{
			alyUnit.AddEffect(new BeerCapBufEffect(1000f, alyUnit, abilityPrefab));
		}
	}

	private bool haveAlyUnits()
	{
		// Example: a unit at x 10 checks allies between 6.5 and 13.5, not counting itself or
		// allies that are already buffed.
		float minPointX = unit.transform.position.x - BEAR_ABILITY_RANGE;
		float maxPointX = unit.transform.position.x + BEAR_ABILITY_RANGE;

		aliesInRange.Clear();
		unit.currentRace.getUnitsInRange<DynamicUnit>(minPointX, maxPointX, aliesInRange);
		List<DynamicUnit> units = aliesInRange.FindAll((unt) => (!unt.HasEffect(ConcreteBufType.BeerBuf) && unt.id != unit.id));
		return units.Count > 0;
	}

	private DynamicUnit detectUnit()
	{
		BaseUnit unitToGiveBuff = unit.currentRace.GetNearestAliedUnit(unit);
		if (unitToGiveBuff != null)
		{
			// This uses attack distance, which can be shorter than 3.5. An ally can count as
			// present yet be out of reach, and the state then keeps waiting.
			float pointDistance = Mathf.Abs(unitToGiveBuff.transform.position.x - transform.position.x);
			if (pointDistance <= unit.UnitAttackDistance)
			{
				DynamicUnit unitToGiveBuff_Dynamic = unitToGiveBuff as DynamicUnit;
				if (unitToGiveBuff_Dynamic != null && !unitToGiveBuff_Dynamic.HasEffect(ConcreteBufType.BeerBuf))
				{
					return unitToGiveBuff_Dynamic;
				}
			}
		}
		return null;
	}

	protected override void OnExecution(AbilityEvent aEvent)
	{

	}
}

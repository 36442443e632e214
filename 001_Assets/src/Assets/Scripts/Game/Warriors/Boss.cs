/*
 * A boss unit that loads its profile data, starts idle and, on each AI tick, either schedules
 * attacks on enemies it finds or rolls for one of its BossAbility components. The Health setter
 * clamps new values to 0..MaxHealth. While the boss is alive it updates the health bar and raises
 * onTakeDamage with the old and new values. At zero it sets the motor's death callback, so the end
 * event of the death animation destroys the unit, and then switches to the death state.
 */
using System;
using UnityEngine;

public class Boss : DynamicUnit {

	public BossAbility[] abilities;

	private BossProfile ConcreteProfile;

	protected sealed override void InitializeData()
	{
		currentProfile = Profile.instance.GetBossById(id);
		// ConcreteProfile is looked up by the current level id, not by this unit's id as
		// currentProfile is.
		ConcreteProfile = Profile.instance.GetBossByLevelId(Profile.instance.CurrentLevelId);
	}

	protected sealed override void SettingUpMotor()
	{
		base.SettingUpMotor();

		state = UnitState.idle;
	}

	protected override void processAI ()
	{
		base.processAI ();

		switch (state)
		{
		case UnitState.idle:
			
			Action action = () => addAttackCommand();

			checkForEnemy(null, null, action);

			CheckAbilities();
			break;

		case UnitState.attack:
			checkForEnemy(() =>
				{
					addChangeStateCommand(UnitState.idle);
					_canAttack = true;
				},
				() =>
				{
					addChangeStateCommand(UnitState.idle);
				},
				() => addAttackCommand());
			break;

		case UnitState.death:
			break;

		default:
			break;
		}
	}

	protected override void AfterSettings ()
	{
		abilities = GetComponents<BossAbility> ();
	}

	protected void CheckAbilities()
	{
		// If any ability is running and cannot be synchronized, no new ability is rolled for on
		// this tick.
		if(Array.Find(abilities, ab => ab.isActive && !ab.isCanBeSynchronized))
		{
			return;
		}

		string log = string.Empty;
		foreach (var ab in abilities)
		{
			log += string.Format("Ability id [{0}] - chance {1}, is colled {2}, is active {3} \n", ab.GetAbilityID(), ab.ability.Chance, ab.isCooled, ab.isActive);
		}

		Debug.Log(log);


		for(int i = 0; i < abilities.Length; ++i)
		{
			// Random.Range(0, 100) returns 0 to 99, so with <= a chance of 30 passes on 31 of 100
			// values. Abilities earlier in the array are tried first, and only the first passing
			// one plays.
			if(UnityEngine.Random.Range(0, 100) <= abilities[i].ability.Chance && !abilities[i].isCooled && !abilities[i].isActive)
			{
				Debug.Log("play ability - " + abilities[i]);
				abilities[i].Play();
				break;
			}
		}
	}


	/// <summary>
	/// Нанесение урона
	/// </summary>
	public override float Health 
	{
		get{ return base.Health; }
		protected set 
		{			
			float healthBeforeChange = _health;
			
			_health = Mathf.Clamp(value, 0, MaxHealth);

			if (_health > 0)
			{
				_healthBar.UpdateValue(_health);

				if (onTakeDamage != null)
				{
					onTakeDamage (healthBeforeChange, _health);
				}
			}
			else
			{
				_motor.OnDeath = type =>
				{
					if (type == AnimatorEventType.end)
						base.DestroyUnit();
				};

				state = UnitState.death;
			}
		}
	}

	public void resetBoss()
	{
		_motor.resetStateMachine();
	}
}

/*
 * Base ground-walking unit whose movement values come from UnitConfig by id; it starts in the run
 * state. Each AI tick turns the current state into queued commands through checkForEnemy
 * callbacks. State processing moves the unit in run and gotoBase, keeps networked copies aligned
 * through position sync, and destroys the unit once it leaves the screen. Destruction takes one of
 * three paths, chosen by isSimpleDestroy and by whether the motor already has a death state.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[RequireComponent(typeof(UnitMotor))]
public class SimpleUnit : DynamicUnit
{
    /// <summary>
    /// When set, destruction skips the death effect and animation and goes straight to the base
    /// destroy.
    /// </summary>
    public Boolean isSimpleDestroy;

    public UnitMovementConfig movementInfo { get; private set; }

    protected override void InitializeData()
    {
        currentProfile = GetConcreteProfile<UnitProfile>(id).clone();
    }
    
    protected override void SettingUpMotor()
    {
        base.SettingUpMotor();
        movementInfo = UnitConfig.GetUnitConfig(id);
        _motor.MaxSpeed = movementInfo.MaxSpeed;
        _motor.RunIncreseSpeed = movementInfo.Velocity;

        // Run is set only after the motor has its speed values, so movement starts with configured
        // speed.
        state = UnitState.run;

        #region Aftpunking

        EffectAdjuster effAdj = GetComponent<EffectAdjuster>();
        if (effAdj)
        {
            effAdj.Redirect();
        }
        #endregion

    }

    protected override void processAI()
    {
        base.processAI();

		if (isTransformed)
		{
			UnityEngine.Debug.LogFormat("{0}, state={1}", instanceId,state);
		}


        switch (state)
        {
            // Each state passes three callbacks to checkForEnemy; here the first switches to run
            // and the third queues an attack.
            case UnitState.idle:
                Action addAction = () => addAttackCommand();
                checkForEnemy(() => addChangeStateCommand(UnitState.run), null, addAction);
                break;
            case UnitState.idleWithoutRun:
                addAction = () => addAttackCommand();
                checkForEnemy(null, null, addAction);
                break;
            case UnitState.run:
                Action removeAction = () => addChangeStateCommand(UnitState.idle);
                checkForEnemy(null, removeAction, () => addAttackCommand());
                break;
            // Switching back to run from attack also re-enables attacking through _canAttack.
            case UnitState.attack:
                checkForEnemy(() => 
				              {
					addChangeStateCommand(UnitState.run); _canAttack = true;
				},
                              () => addChangeStateCommand(UnitState.idle), 
				              () => addAttackCommand());
                break;
            default:
                break;
        }
    }

    protected override void FrightProcess()
    {
		// Fright cycles through idle, gotoBase and stayOnBase. An idle unit away from base heads
		// there, arrival fires callOnArriveOnBase once, and the next tick returns the unit to
		// idle.
		switch (state)
		{
			case UnitState.idle:
				if (!checkIfBaseArrived()){
					addChangeStateCommand(UnitState.gotoBase);
				}
				break;
			case UnitState.gotoBase:if (checkIfBaseArrived()){
					addChangeStateCommand(UnitState.stayOnBase, true);
					callOnArriveOnBase();
				}
				break;
			case UnitState.stayOnBase:
				addChangeStateCommand(UnitState.idle);
				break;
			default:
				break;
		}
	}

    protected override void processState()
    {
        
        switch (state)
        {
            case UnitState.run:
			case UnitState.gotoBase:
                doStep();
                syncPosition();
                CheckUnitOnDisplay();
                break;
            default:
                break;
        }
    }

    protected virtual void doStep()
    {
        transform.position += Vector3.right * (int)UnitDirection * _motor.CurrentSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Screen x is in pixels. A unit heading left is removed once x is at or below -75, and one
    /// heading right once x reaches Screen.width + 75, for example 1995 on a 1920-wide screen.
    /// </summary>
    void CheckUnitOnDisplay()
    {
        var unitPos = Camera.main.WorldToScreenPoint(transform.position).x;
        
        if (currentRace.direction == RaceDirection.Left ? 
            unitPos + UnitConfig.LEAVE_SCREEN_DESTROY_OFFSET <= 0 : 
            unitPos - UnitConfig.LEAVE_SCREEN_DESTROY_OFFSET >= Screen.width)
        {
            DestroyUnit();
        }
    }

    Single _prevSynchronizedPosition = 0;
    Single _timeToNextSync;
    /// <summary>
    /// The owning side sends its x at most once a second, and only after moving at least 0.01 from
    /// the last sent value. The timer starts at zero, so the first real move is sent at once.
    /// </summary>
    protected void syncPosition()
    {
        if (!isPassiveMode)
        {
            _timeToNextSync -= Time.deltaTime;
            //need sync our poition in case it's really changed.
            Vector3 localPosition = transform.localPosition;
            if (_timeToNextSync <= 0 &&
                Mathf.Abs(_prevSynchronizedPosition - localPosition.x) >= 0.01f)
            {
                _timeToNextSync = 1f;
                _prevSynchronizedPosition = localPosition.x;
                //need sync
                addCommand(new DynamicUnitCommandSyncPosition(localPosition.x), true);
            }
        }
    }

    /// <summary>
    /// Passive copies take the received x; an owning copy ignores it, so its own movement wins.
    /// </summary>
    public void syncPosition(Single position)
    {
        if (isPassiveMode)
        {
            Vector3 localPosition = transform.localPosition;
            localPosition.x = position;
            transform.localPosition = localPosition;
        }
    }

    public override void DestroyUnit()
    {
        if (isSimpleDestroy)
        {
            base.DestroyUnit();
        }
        else if (!_motor.HasState(UnitState.death))
        {
            var death = ObjectLoader.instance.getInstance(ObjectType.deatheffect,(Int32)currentProfile.Race);
            death.transform.position = transform.position;
            death.transform.localScale = new Vector3(death.transform.localScale.x * (Int32)UnitDirection, death.transform.localScale.y, death.transform.localScale.z);
            var anim = death.GetComponentInChildren<Animator>();
            if (anim)
            {
                EffectController effect = anim.GetBehaviour<EffectController>();
                if (effect != null)
                {
                    effect.OnEnd = (t) =>
                        {
                            if (t.Equals(AnimatorEventType.end))
                            {
                                Destroy(death);
                            }
                        };
                }
            }

            base.DestroyUnit();

        }
        else
        {
            // The unit leaves its race's list now, before the death animation plays. OnDeath is
            // set before the state change so the end event can finish the destroy.
            currentRace.created_units.Remove(this);
            _motor.OnDeath = (type) =>
            {
                if (type == AnimatorEventType.end)
                {
                    base.DestroyUnit();
                }
            };
            setState(UnitState.death);
        }
    }

}

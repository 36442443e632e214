/*
 * Drives a unit's Animator from a single state property: each assignment stops the running
 * coroutines and the step sound, then Idle, Attack, Run or Death sets animator parameters and
 * names which handler on the UnitAnimatorBehaviour receives animation events. Most parameter
 * writes first check Animator.parameters, so a controller that lacks "Speed", "Attack", "Reset" or
 * "Range" simply skips them. Awake takes the behaviour from the serialized Animator and Start
 * registers frame handlers on the attack collision; SetNewData swaps both and repeats part of that
 * wiring. Attack speed is kept within 0.2 to 4 and passed to the animator scaled to 0.05 to 1.
 */
using System;
using System.Collections;
using UnityEngine;



/// <summary>
/// For Animator management and control movement.
/// </summary>
public class UnitMotor : MonoBehaviour
{
    private float _maxSpeed;

    [SerializeField]
    private Animator _animator;

    [SerializeField]
    private AttackCollision attackCollision;

    private Coroutine run;

    private Coroutine attack;

    private float attackSpeed;

    private UnitState _state;

    public float RunIncreseSpeed { get; set; }

    public float MaxSpeed
    {
        get { return _maxSpeed; }
        set { _maxSpeed = value; }
    }

    public float CurrentSpeed
    {
        get
        {
		        
                // With no "Speed" parameter the getter returns 0, and the setter below does
                // nothing.
                if (Array.Find(Animator.parameters, n => n.name == "Speed") != null)
                {
                    return Animator.GetFloat("Speed");
                }
			 

            return 0;
        }
        protected set
        {
                if (Array.Find(Animator.parameters, n => n.name == "Speed") != null)
                {
                    Animator.SetFloat("Speed", value);
                }
			 
        }
    }

    public float AttackSpeed
    {
        get { return attackSpeed; }
        set
        {
            // For example, 8 is clamped to 4 and the animator gets 1.0, while 2 gives 0.5.
            attackSpeed = Mathf.Clamp(value, MIN_ATTACK_SPEED, MAX_ATTACK_SPEED);
            Animator.SetFloat("AttackSpeed", attackSpeed / MAX_ATTACK_SPEED);
        }
    }

    public float AttackSpeedFactor
    {
        get { return attackSpeed / MAX_ATTACK_SPEED; }
    }

    public UnitState state
    {
        get { return _state; }
        set
        {
            // This tests the old state, so the current listener gets an end event only when
            // leaving run.
            if (_state == UnitState.run)
            {
                ForceEndCurrentStateListener();
            }
            _state = value;
            UnityEngine.Debug.Log(this + ": State switched to " + _state);
            // Stopping the old coroutines first keeps a previous attack loop from firing
            // AttackTrigger in the new state.
            if (attack != null)
                StopCoroutine(attack);

            if (run != null)
                StopCoroutine(run);

            // The step loop stops on every change, and Run starts it again.
            SoundManager.instance.stopEffectLoop(SoundID.unitSteps);

            switch (_state)
            {
                case UnitState.idle:
                case UnitState.terminated:
                case UnitState.stayOnBase:
                case UnitState.idleWithoutRun:
				case UnitState.stun:
                    Idle();
                    break;
                case UnitState.attack:
                    Attack();
                    break;
                case UnitState.run:
                case UnitState.gotoBase:
                    Run();
                    break;
                case UnitState.death:
                    Death();
                    break;
                default:
                    break;
            }
            // This runs after the branch has set AnimatorEvent, so the behaviour sees the new
            // listener and state together.
            unitAnimatorController.State = _state;
        }
    }


    public string GetListenersInfo()
    {
        string info = "CUSTOM_EVENTS: \n" + unitAnimatorController.CustomEventsInfo()
            + "\nDEFAULT_EVENTS: \n" + unitAnimatorController.ActiveEventsInfo();

        return info;

    }

    public void PlayCustomState(string name)
    {
        // Checks layer 0 only, so a state that is already playing is not restarted.
        if (!Animator.GetCurrentAnimatorStateInfo(0).IsName(name))
        {
            Animator.Play(name);
        }
        else
        {
            UnityEngine.Debug.LogFormat("animation {0} is now playing",name);
        }
    }

    void addCustomListener(string name, UnitAnimatorEvent handler)
    {
        // The same handler is registered under the same name with the behaviour and with the
        // attack collision's frame events.
        unitAnimatorController.AddNewCustomState(name, handler);
        attackCollision.SetHandlerToFrameEvent(name, handler);
    }

    public void forcedCustomState(string name, UnitAnimatorEvent handler, bool forcePlay = false)
    {
        // Duplicates are found through hasListener and a null handler is only logged. forcePlay
        // still plays the state in both cases.
        if (!unitAnimatorController.hasListener(handler))
        {
            if (handler == null)
            {
                UnityEngine.Debug.LogError("listener that passed is NULL");
            }
            else
            {
                addCustomListener(name, handler);
                UnityEngine.Debug.Log("Motor.forceCustomState: handler" + handler.Method + "now listen custom state");
            }

        }
        else
        {
            UnityEngine.Debug.Log("Motor.forceCustomState: handler " + handler.Method + ",wich passed,already listen custom state");
        }

        if (forcePlay)
        {
            PlayCustomState(name);
        }


    }

    public void deleteForcedCustomState(string name)
    {
        if (unitAnimatorController.hasStateKey(name))
        {
            unitAnimatorController.DeleteCustomState(name);
            
        }
        
    }

    public void deleteForcedCustomStateListener(string name, UnitAnimatorEvent listener)
    {
        // Removes the listener only if it is registered for that state, otherwise logs an error.
        if (unitAnimatorController.hasListenerInState(name, listener))
        {
            unitAnimatorController.DeleteCustomStateListener(name, listener);
           
        }
        else
        {
            UnityEngine.Debug.LogError("Motor.deleteForcedCustomStateListener: listener,wich passed does not listen " + name + " state");
        }
    }

    public void deleteForcedCustomState(Delegate listener)
    {
        
    }

    public Action<UnitState> OnStateOver
    {
        get { return unitAnimatorController.OnCurrentStateEnd; }
        set { unitAnimatorController.OnCurrentStateEnd = value; }
    }

    public Animator Animator
    {
        get { return _animator; }
    }

    //for debug
    public AttackCollision _attackCollision
    {
        get { return attackCollision; }
    }

    public void resetStateMachine()
    {
        if (Array.Find(Animator.parameters, n => n.name == "Reset") != null)
        {
			Animator.SetTrigger("Reset");
        }
    }


    public void SetAttackTypeByRange(Single range){

        if (Array.Find(Animator.parameters, n => n.name == "Range") != null)
        {
			Animator.SetFloat("Range",range);
        }

    }


    public void SetNewData(Animator animator, AttackCollision attackCollision)
    {
        _animator = animator;
        this.attackCollision = attackCollision;

        // Fetched again from the new animator so later state changes reach that animator's
        // behaviour.
        unitAnimatorController = _animator.GetBehaviour<UnitAnimatorBehaviour>();
        // Keeps RunIncreseSpeed in 0..MaxSpeed, so with MaxSpeed 3 a value of 5 becomes 3.
        RunIncreseSpeed = Mathf.Clamp(RunIncreseSpeed, 0, MaxSpeed);
        attackCollision.SetHandlerToFrameEvent(UnitState.attack.ToString(), OnAttack);
    }

    public bool HasState(UnitState state)
    {
        // Looks up a layer 0 state whose name equals the enum name, so animator states must be
        // named after UnitState values.
        return Animator.HasState(0, Animator.StringToHash(state.ToString()));
    }
    //It cause bug event to sent AnimatorEventType.end!
    public void ForceEndCurrentStateListener(UnitAnimatorEvent newListener = null)
    {
        // Only when a listener exists: it gets an end event and is then replaced by newListener,
        // which clears it by default.
        if (unitAnimatorController.AnimatorEvent != null)
        {
            unitAnimatorController.AnimatorEvent(AnimatorEventType.end);
            unitAnimatorController.AnimatorEvent = newListener;
        }
    }
    
    public UnitAnimatorEvent OnRun;
    public UnitAnimatorEvent OnAttack;
    public UnitAnimatorEvent OnIdle;
    public UnitAnimatorEvent OnDeath;
    public UnitAnimatorEvent OnCustomState;


    protected UnitAnimatorBehaviour unitAnimatorController;

    void Awake()
    {
        // Done in Awake so a state set before Start already has a controller to talk to.
        unitAnimatorController = Animator.GetBehaviour<UnitAnimatorBehaviour>();
    }

    void Start()
    {
        RunIncreseSpeed = Mathf.Clamp(RunIncreseSpeed, 0, MaxSpeed);
        // The delegate values held in OnAttack and OnRun at this point are what get passed, so
        // later changes to these fields are not seen here.
        attackCollision.SetHandlerToFrameEvent(UnitState.attack.ToString(), OnAttack);
        attackCollision.SetHandlerToFrameEvent(UnitState.run.ToString(), OnRun);

    }
    
    private void Attack()
    {
        // The listener is set first so animation events in the new state reach OnAttack.
        unitAnimatorController.AnimatorEvent = OnAttack;
        CurrentSpeed = 0;

        if (Array.Find(Animator.parameters, n => n.name == "Attack") != null)
        {
            Animator.SetBool("Attack", true);

            if (Array.Find(Animator.parameters, n => n.name == "AttackTrigger") != null) 
			{
                // The timed retrigger loop starts only when the controller has both "Attack" and
                // "AttackTrigger".
                attack = StartCoroutine(AttackLoopTrace());
            }
			
        }

        if (Array.Find(Animator.parameters, n => n.name == "Speed") != null)
        {
            Animator.SetFloat("Speed", 0);
        }
    }

    void Run()
    {
        unitAnimatorController.AnimatorEvent = OnRun;
        if (Array.Find(Animator.parameters, n => n.name == "Attack") != null)
        {
            Animator.SetBool("Attack", false);
        }

        // Run uses the full MaxSpeed, and RunIncreseSpeed is not applied here.
        CurrentSpeed = MaxSpeed;
        SoundManager.instance.playEffectLoop(SoundID.unitSteps);
    }

    void Idle()
    {
        unitAnimatorController.AnimatorEvent = OnIdle;
        CurrentSpeed = 0;
        if (run != null)
            StopCoroutine(run);
        Animator.SetFloat("Speed", 0);
        Animator.SetBool("Attack", false);
    }

    void Death()
    {
        unitAnimatorController.AnimatorEvent = OnDeath;
        Animator.SetBool("Attack", false);
        // Death clears the attack flag and fires its trigger without any parameter check.
        Animator.SetTrigger("Death");
    }
    const float MAX_ATTACK_SPEED = 4f;
	const float MIN_ATTACK_SPEED = 0.2f;
    IEnumerator AttackLoopTrace()
    {
        // The loop reads the state each frame, and the state setter also stops this coroutine on
        // any change.
        while (state == UnitState.attack)
        {
            // While the attack animation plays, it waits one frame. Once that animation has left,
            // it waits out a delay and fires the trigger again.
            if (Animator.GetCurrentAnimatorStateInfo(0).IsName(UnitState.attack.ToString())) yield return null;
            else yield return AttackSpeedTrace();
        }
    }

    IEnumerator AttackSpeedTrace()
    {
        // The delay in seconds is |AttackSpeed − 4| clamped to 0.1..4: speed 4 gives 0.1 s, speed
        // 1 gives 3 s and speed 0.2 gives 3.8 s, so a faster attack waits less.
        float currentAttack = Mathf.Clamp(Mathf.Abs(AttackSpeed - MAX_ATTACK_SPEED), 0.1f, MAX_ATTACK_SPEED);
        float time = 0;
        while (time < currentAttack)
        {
            yield return null;
            // Time is counted with Time.deltaTime, so the wait follows the game's time scale.
            time += Time.deltaTime;
        }
        // The trigger sends the animator back into the attack animation, and the outer loop then
        // waits for it to finish.
        Animator.SetTrigger("AttackTrigger");
    }
}

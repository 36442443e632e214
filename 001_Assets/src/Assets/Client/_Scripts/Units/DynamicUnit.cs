/*
 * Runs a ground unit that moves and fights through a UnitMotor, driven by a queue of commands.
 * Commands are either sent to Game for the owning race or queued locally, and each frame Update
 * advances buffs, then state or AI hooks, then starts at most one queued command. An attack
 * command becomes the active one through executeCommand. Its damage and abilities land when the
 * animator reports a custom or end event to OnAttack. A later queued command that is neither a
 * position sync nor a change to idle forces the pending attack to resolve first.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.enums;
using taltalia.abilities.events;
using taltalia.abilities;
using System;

/// <summary>
/// Unity adds a UnitMotor alongside this component. SettingUpMotor fetches it, and until then state
/// reads return idle and state writes only run activateState.
/// </summary>
[RequireComponent(typeof(UnitMotor))]
public class DynamicUnit : GroundUnit
{
	/// <summary>
	/// Invoked at the very end of Start, after motor setup and base stats.
	/// </summary>
	public UnitEvent OnInitializtionComplete;
	/// <summary>
	/// When set, addAttackCommand asks it for a command for the detected enemy's instance id. A
	/// null result falls back to a plain DynamicUnitCommandAttack.
	/// </summary>
	public AttackPreviewEvent OnAttackPreview;
	/// <summary>
	/// Set by InitbaseStats: RANGED when the profile's FarAttackRange is nonzero, otherwise MELEE.
	/// Each default attack command carries it.
	/// </summary>
	public AttackType attackType;

	/// <summary>
	/// Local queue that processCommands consumes from the front, one command per frame.
	/// </summary>
	private List<DynamicUnitCommand> _commands = new List<DynamicUnitCommand> ();
	/// <summary>
	/// Advanced by frame time in Update. Its effects gate the AI (Fright, FeatherRun,
	/// ChestEffectBuf), untouchability and the attack-speed multiplier.
	/// </summary>
	private UnitBuffsCollection bufs = new UnitBuffsCollection ();
	private GameObject _transformation;
	/// <summary>
	/// TransformationKind.none means the unit is not transformed.
	/// </summary>
	private TransformationKind _currentTransformationKind;

	public bool isHumanoid = true;

	public bool isTransformed {
		get {
			return _currentTransformationKind != TransformationKind.none;
		}
	}

	public TransformationKind currentTransformationKind {
		get { return _currentTransformationKind;}
	}

	/// <summary>
	/// Also true while an attack waits for its animation hit. In the new-logic path this keeps
	/// processAI from running until both are done.
	/// </summary>
	public bool hasCommands ()
	{
		return _commands.Count != 0 || _activeAttackCommand != null;
	}
		
	/// <summary>
	/// Every command gets this unit's instanceId. With justSend (the default) it goes to Game under
	/// the race's user id, but a passive unit drops it. With false it is queued locally instead.
	/// Terminated units ignore every command.
	/// </summary>
	public void addCommand (DynamicUnitCommand cmd, bool justSend = true)
	{
		if (state == UnitState.terminated) {
			return;
		}
		cmd.setOwnerInstanceId (instanceId);
		if (justSend) {
			if (!_isPassiveMode) {
				Game.instance.sendCommand (currentRace.getUserId (), cmd);
			}
		} else {
			_commands.Add (cmd);
		}
	}

	/// <summary>
	/// Changes state locally first, then sends the change. Nothing is sent if the unit is already
	/// in that state.
	/// </summary>
	public void addChangeStateCommand (UnitState s, bool forceSetState = false)
	{
		if (state != s) {
			state = s;
			addCommand (new DynamicUnitCommandChangeState (s));
		}
	}

	/// <summary>
	/// Changes state only locally, yet still fires OnChangeState and activateState through the
	/// property.
	/// </summary>
	public void setState (UnitState s)
	{
		state = s;
	}

	private Animator OriginalState;

	/// <summary>
	/// Needs Start to have run, since it hides the original animator captured there and hands the
	/// motor the new object's Animator and AttackCollision. Mouse form stays active: it heads to
	/// base under Fright, attacks if an enemy is detected, and runs otherwise. Every other kind is
	/// stunned.
	/// </summary>
	public void SetTransformation (TransformationKind kind, GameObject TrPrefab, float duration)
	{
		SortingOrderAdjuster sorter = GetComponent<SortingOrderAdjuster>();
		// Doubles on every call, e.g. 5 becomes 10, then 20.
		sorter.value *= 2;
		sorter.Adjust(false, false);

		_currentTransformationKind = kind;
		_transformation = TrPrefab;
		OriginalState.gameObject.SetActive (false);
		_motor.SetNewData (TrPrefab.GetComponent<Animator> (), TrPrefab.GetComponent<AttackCollision> ());
		if (kind == TransformationKind.mouse)
		{
			if(HasEffect(ConcreteBufType.Fright))
			{
				// Motor state is written directly here, so OnChangeState and activateState do not
				// run.
				_motor.state = UnitState.gotoBase;
			}
			else
			{
				_motor.state = detectedEnemy ? UnitState.attack : UnitState.run;
			}
		}
		else
		{
			_motor.state = UnitState.stun;
		}

		//quick fix for direction
		Vector3 scale = _transformation.transform.localScale;
		// Forces a positive x scale, e.g. -1.5 becomes 1.5.
		scale.x = Mathf.Abs (scale.x); 
		_transformation.transform.localScale = scale; 
	}

	/// <summary>
	/// Reverses SetTransformation: it restores the original animator and its AttackCollision,
	/// destroys the transformation object and rebinds the motor callbacks. A terminated unit keeps
	/// its state, and any other resumes attacking or running.
	/// </summary>
	public void DeleteTransformation ()
	{
		_currentTransformationKind = TransformationKind.none;
		OriginalState.gameObject.SetActive (true);
		Destroy (_transformation);
		_motor.SetNewData (OriginalState, OriginalState.GetComponent<AttackCollision> ());
		_motor.OnAttack = OnAttack;
		_motor.OnRun = OnRun;
		if (state != UnitState.terminated) {
			_motor.state = detectedEnemy ? UnitState.attack : UnitState.run;
		}
	}

	public BaseUnitProfile currentProfile {
		get;
		protected set;
	}

	/// <summary>
	/// Set only by setPassiveMode. While true, addCommand drops sent commands, DetectUnit returns
	/// early, and neither Update nor DestroyUnit runs processAI.
	/// </summary>
	protected bool _isPassiveMode;

	public bool isPassiveMode {
		get{ return _isPassiveMode;}
	}

	public void setPassiveMode ()
	{
		_isPassiveMode = true;
	}

	/// <summary>
	/// Set by DetectUnit when a target is within UnitAttackDistance, or by executeCommand from the
	/// command's target id. Cleared by gotoBase, Terminate and ResetSencor.
	/// </summary>
	public BaseUnit detectedEnemy {
		get;
		protected set;
	}

	//лишь бы не путаться
	public float currentSpeed {
		get {
			return _motor.CurrentSpeed;
		}
	}

	public float MaxSpeed {
		get {
			return _motor.MaxSpeed;
		}
		// Writes are ignored until the motor has been fetched.
		set { if(_motor)
			_motor.MaxSpeed = value;
		}
	}

	public float UnitAttackSpeed {

		get {
			return _motor.AttackSpeed;
		}
		protected set {

			_motor.AttackSpeed = value;
		}
	}

	public float UnitAttackDistance {
		get;
		set;
	}

	/// <summary>
	/// Profile attack speed before buffs. updateAttackSpeed scales it by the buff multiplier, e.g.
	/// 1.2 × 1.5 = 1.8.
	/// </summary>
	private float _originalAttackSpeed;

	/// <summary>
	/// Snapshot taken by InitbaseStats. ResetAttackPowerToOriginal and resetUnit restore attack
	/// power from it, for example after Terminate sets it to 0.
	/// </summary>
	public float originalAttackPower {
		get;
		private set;
	}

	private float attackPower;

	public float UnitAttackPower {
		get { return attackPower;}
		set { attackPower = value;}
	}

	public bool isGoingToBase {
		get;
		private set;
	}

	/// <summary>
	/// Set when OnRun sees the unit within 0.1 of the gate. While true, OnDynamicUpdate skips
	/// detection and RunUpdate.
	/// </summary>
	public bool isStayOnBase {
		get;
		private set;
	}

	public UnitState state {
		get {
			if (!_motor) {
				return UnitState.idle;
			}
			return _motor.state;
		}
		// OnChangeState receives (old, new) before the motor is updated. activateState runs even
		// when the state is unchanged, so setting gotoBase twice clears the queue twice.
		protected set {
			if (_motor && _motor.state != value) {
				if (OnChangeState != null)
					OnChangeState (_motor.state, value);
				_motor.state = value;
			}
			activateState (value);
		}
	}

	private void activateState (UnitState newState)
	{
		// gotoBase first resolves any pending attack through checkActiveCommand, then empties the
		// queue, drops the target and turns toward base. stayOnBase turns the unit back to its
		// race's direction.
		switch (newState) {
		case UnitState.gotoBase:
			checkActiveCommand ();
			_commands.Clear ();
			detectedEnemy = null;
			directUnitToBase ();
			break;
		case UnitState.stayOnBase:
			directUnitFromBase ();
			break;
		}
	}

	public System.Action<UnitState, UnitState> OnChangeState;

	protected virtual void InitializeData ()
	{
	}

	protected virtual void SettingUpMotor ()
	{
		// Runs after base.Start. The entrance state is set through the property, so OnChangeState
		// fires if it is already assigned.
		_motor = GetComponent<UnitMotor> ();
		_motor.OnAttack = OnAttack;
		_motor.OnRun = OnRun;
		state = UnitState.entrance;
	}

	protected virtual void AfterSettings ()
	{
	}

	/// <summary>
	/// Sealed, so subclasses customise through the three hooks. OriginalState takes the first
	/// Animator in the hierarchy at this point. InitbaseStats does nothing unless currentProfile
	/// has been set by then.
	/// </summary>
	public sealed override void Start ()
	{
		InitializeData ();
		base.Start ();
		SettingUpMotor ();
		AfterSettings ();
		OriginalState = GetComponentInChildren<Animator> ();
		InitbaseStats ();
		if (OnInitializtionComplete != null)
			OnInitializtionComplete.Invoke ();
	}

	public void setInitialPosition (float distance)
	{
		// Changes only local x, then records the new world position in prevPosition.
		Vector3 v3 = transform.localPosition;
		v3.x = distance;
		transform.localPosition = v3;
		prevPosition = transform.position;
	}

	private List<AbilityEvent> _summonAbilities;
	public void setSummonAbilities(List<AbilityEvent> abilities) {
		// checkAbilities is a hook for subclasses to react to the new list.
		_summonAbilities = abilities;
		checkAbilities ();
	}

	public List<AbilityEvent> getSummonAbilityEvents(int abilityId) {
		// Returns null when no list has been set. Otherwise it returns every event with that id,
		// which may be an empty list.
		if(_summonAbilities == null) {
			return null;
		}
		return _summonAbilities.FindAll (x => x.AbilityID == abilityId);
	}

	protected void InitbaseStats ()
	{
		// Does nothing without both the motor and a profile. Reapplies range, attack, speed and
		// armor from the profile, replacing any changed current values.
		if (_motor && currentProfile != null) {
			UnitAttackDistance = currentProfile.StatAttackRange;
			UnitAttackPower = currentProfile.StatAttack;
			UnitAttackSpeed = _originalAttackSpeed = currentProfile.StatAttackSpeed;
			originalAttackPower = UnitAttackPower;
			Armor = currentProfile.StatArmor;
			attackType = currentProfile.FarAttackRange != 0 ? AttackType.RANGED : AttackType.MELEE;
		}
	}

	public void Uplevel ()
	{
		// Stops at the maximum, e.g. level 3 of max 3 stays 3.
		if (currentProfile.Level < currentProfile.StatMaxLevel) {
			currentProfile.Level += 1;
			InitbaseStats ();
		}
	}

	protected virtual void OnDynamicUpdate ()
	{
		// Old-logic path only: no detection or running while idle, at base or going to base.
		if (state != UnitState.idle
		    && !isStayOnBase && !isGoingToBase) {
			DetectUnit ();
			RunUpdate ();
		}
	}

	public Vector3 prevPosition;
	private UnitMotor lastMotor;

	protected virtual void FrightProcess ()
	{
	}

	public sealed override void Update ()
	{
		// Recorded before this frame's processing.
		prevPosition = transform.position;

		// isNewLogic selects the path. On the new path, any of the three movement effects replaces
		// AI with FrightProcess. AI otherwise runs only when the unit is active, has nothing
		// pending and is not terminated.
		if (isNewLogic()) {
			if (HasEffect (ConcreteBufType.Fright) || HasEffect(ConcreteBufType.FeatherRun) || HasEffect(ConcreteBufType.ChestEffectBuf)) {
				FrightProcess ();
			} else if (!_isPassiveMode && !hasCommands () && state != UnitState.terminated) {
				processAI ();
			}
			bufs.processBuffs (Time.deltaTime); 
			processState ();
			processCommands ();
		} else {
			bufs.processBuffs (Time.deltaTime); 
			OnDynamicUpdate ();
			processCommands ();
		}
	}

	// THIS CAN BE INHERIT
	protected virtual void processAI () {
		// Also called once from DestroyUnit after the state becomes death.
		if (OnUnitAI != null) {
			OnUnitAI.Invoke ();
		}
	}

	public bool willCarryTheChestOrTheCloud = false;

	protected virtual void processState ()
	{
	}

	private void processCommands ()
	{
		if (_commands.Count > 0) {
			// Lets a pending attack resolve before a conflicting command starts.
			checkActiveCommand ();
			_commands [0].start (this);
			// Guarded because starting a command may leave the list empty.
			if (_commands.Count > 0) {
				_commands.RemoveAt (0);
			}
		}
	}

	/// <summary>
	/// Attack waiting for its animation hit. It is cleared when applied, when forced, or when its
	/// target is cleared.
	/// </summary>
	private DynamicUnitCommandAttack _activeAttackCommand;

	/// <summary>
	/// Damage is deferred: only the ability preview runs here, and the hit lands on OnAttack custom
	/// or end.
	/// </summary>
	public void executeCommand (DynamicUnitCommandAttack cmd)
	{
		_activeAttackCommand = cmd;
		detectedEnemy = Game.instance.findUnitBuyInstanceId (cmd.enemyInstanceId);
		AbilityExecutor.previewAttackAbilities (this, cmd.enemyInstanceId, cmd.abilities, cmd.packetIndex);
		state = UnitState.attack;
	}

	public void forceExecuteCommand (DynamicUnitCommandAttack cmd)
	{
		// Applies the attack immediately, with no animation, once per command. The state becomes
		// idle even when the target no longer exists.
		if (!cmd.isExecuted) {
			BaseUnit enemyToAttack = Game.instance.findUnitBuyInstanceId (cmd.enemyInstanceId);
			if (enemyToAttack != null) {
				doAttack (enemyToAttack, cmd);
			}
			cmd.isExecuted = true;
			state = UnitState.idle;
		}
	}

	public void clearAttackTargetedToUnit (int unitInstanceId)
	{
		checkActiveCommandToClear (unitInstanceId);
		checkCommandBufferToClear (unitInstanceId);
	}

	private void checkActiveCommandToClear (int unitInstanceId)
	{
		// _canAttack is reset whether or not the active attack matched.
		if (_activeAttackCommand != null && _activeAttackCommand.enemyInstanceId == unitInstanceId) {
			_activeAttackCommand = null;
		}
		_canAttack = true;
	}

	private void checkCommandBufferToClear (int unitInstanceId)
	{
		// Walks backwards so RemoveAt does not skip the next entry.
		for (int i = _commands.Count - 1; i >= 0; --i) {
			DynamicUnitCommandAttack cmd = _commands [i] as DynamicUnitCommandAttack;
			if (cmd != null) {
				if (cmd.enemyInstanceId == unitInstanceId) {
					_commands.RemoveAt (i);
				}
			}
		}
	}

	private void checkActiveCommand ()
	{
		// Forced only when the next queued command is neither a position sync nor a change to
		// idle. For example, a queued change to stun makes the pending hit land first.
		if (_activeAttackCommand != null && _commands.Count > 0) {
			if (_commands [0] is DynamicUnitCommandSyncPosition)
				return;
			if (_commands [0] is DynamicUnitCommandChangeState) {
				DynamicUnitCommandChangeState change = _commands [0] as DynamicUnitCommandChangeState;
				if (change.state == UnitState.idle)
					return;
			}
			Debug.Log ("<color=red>Force command for id: </color><color = green>" + id + "</color>");
			Debug.LogFormat ("Current active command - {0}, force command - {1}", _activeAttackCommand, _commands [0]);
			DynamicUnitCommandChangeState newChange = _commands [0] as DynamicUnitCommandChangeState;
			if (newChange != null) {
				Debug.Log ("state to change: " + newChange.state);
			}
			Debug.Log ("<color=red>End=========================End</color>");
			_activeAttackCommand.forceExecute (this);
			_canAttack = true;
			_activeAttackCommand = null;
		}
	}

	private void executeRestOfCommands ()
	{
		// Used by Terminate and DestroyUnit so damage already decided in queued attacks still
		// lands. Targets reported at 0 HP by abilities are also zeroed.
		for (int i = 0; i < _commands.Count; ++i) {
			DynamicUnitCommandAttack cmd = _commands [i] as DynamicUnitCommandAttack;
			if (cmd != null) {
				forceExecuteCommand (cmd);
				forceAbilityHealthEffect (cmd);
			}
		}
	}

	private void forceAbilityHealthEffect (DynamicUnitCommandAttack cmd)
	{
		if (cmd.abilities != null) {
			for (int i = 0; i < cmd.abilities.Count; ++i) {
				AbilityEvent ae = cmd.abilities [i];
				if (ae.Targets != null) {
					for (int j = 0; j < ae.Targets.Count; ++j) {
						UnitStatus unitStatus = ae.Targets [j];
						if (unitStatus.HP == 0) {
							BaseUnit target = Game.instance.findUnitBuyInstanceId (unitStatus.ID);
							if (target != null) {
								target.setHealthChecked (cmd.packetIndex, 0);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Forces queued attacks before clearing them. Once the state is terminated, addCommand ignores
	/// further commands.
	/// </summary>
	public virtual void Terminate ()
	{
		executeRestOfCommands ();
		_commands.Clear ();
		state = UnitState.terminated;
		UnitAttackPower = 0;
		detectedEnemy = null;
		if (OnTerminate != null) {
			OnTerminate.Invoke ();
		}
	}

	public virtual void RunUpdate ()
	{
		return;
	}

	public void executeCommand (DynamicUnitCommandDeleteUnit cmd)
	{
		// Calls base.DestroyUnit directly, so queued attacks, achievements and the death state of
		// the override below are skipped.
		currentRace.created_units.Remove (this);
		base.DestroyUnit ();
	}

	public override void DestroyUnit ()
	{
		executeRestOfCommands ();
		currentRace.created_units.Remove (this);
		// Only units of a non-player race add progress, counted by profile id as boss or regular
		// kills.
		if (!currentRace.isPlayer) {
			if (currentProfile.IsBoss) {
				Profile.instance.achievesManager.AddProgressByTargetId (AchieveType.BeatBoss, currentProfile.Id, 1);
			} else {
				Profile.instance.achievesManager.AddProgressByTargetId (AchieveType.BeatUnits, currentProfile.Id, 1);
			}
		}

		state = UnitState.death;

		// Gives the AI one tick in the death state unless the unit is passive.
		if (!_isPassiveMode && state != UnitState.terminated) {
			processAI ();
		}
		base.DestroyUnit ();
	}

	/// <summary>
	/// Lets outside code feed animator events into the attack handling.
	/// </summary>
	public void notifyAttack (AnimatorEventType type)
	{
		OnAttack (type);
	}

	protected virtual void OnAttack (AnimatorEventType type)
	{
		if (AttackHandler != null) {
			AttackHandler.Invoke (type);
		}

		// custom and end both apply the active attack, but isExecuted keeps it from landing twice.
		// Only end re-enables attacking.
		switch (type) {
		case AnimatorEventType.start:
			break;
		case AnimatorEventType.custom:
			executeActiveAttackCommand ();
			break;
		case AnimatorEventType.end:
			executeActiveAttackCommand ();
			_canAttack = true;
			break;
		case AnimatorEventType.update:
			break;
		}
	}

	private void executeActiveAttackCommand ()
	{
		if (_activeAttackCommand != null && !_activeAttackCommand.isExecuted) {
			if (detectedEnemy != null && _activeAttackCommand != null) {
				doAttack (detectedEnemy, _activeAttackCommand);
			}
			_activeAttackCommand.isExecuted = true;
			_activeAttackCommand = null;
		}
	}

	private void doAttack (BaseUnit enemyToAttack, DynamicUnitCommandAttack attackCommand)
	{
		// Evaded attacks change no HP, but abilities and sound still run. When HP reaches 0 and
		// the abilities also kill the target, the target is blocked instead of having its health
		// set.
		if (!attackCommand.isEvaded) {
			if (attackCommand.hpAfterAttack == 0 && AbilityExecutor.isUnitKilledInAbilities(enemyToAttack.instanceId, attackCommand.abilities)) {
				enemyToAttack.blockAll();
			} else {
				enemyToAttack.setHealthChecked (attackCommand.packetIndex, attackCommand.hpAfterAttack);
			}
		}
		AbilityExecutor.executeAttackAbilities (this, attackCommand.enemyInstanceId, attackCommand.abilities, attackCommand.packetIndex);
		SoundManager.instance.playEffect (SoundID.strikeToUnit);
	}

	public UnitEvent OnUnitAI;

	protected virtual void OnRun (AnimatorEventType type)
	{
		// Old-logic only. On each update event with a pending arrival callback, within 0.1 of the
		// gate's x the unit faces its race direction, idles, is flagged as on base and fires the
		// callback once.
		if (isNewLogic ()) {
			return;
		}

		if (type == AnimatorEventType.update) {
			if (OnArriveOnBase != null) {
				float distance = Mathf.Abs (transform.position.x - currentRace.Gate.transform.position.x);
				if (distance <= 0.1f && !isStayOnBase) {
					directUnitFromBase ();
					isGoingToBase = false;
					state = UnitState.idle;
					isStayOnBase = true;
					OnArriveOnBase ();
					OnArriveOnBase = null;
				} else {
					isStayOnBase = false;
				}
			}
		}
	}

	public bool checkIfBaseArrived ()
	{
		// Signed distance, negated for Right. For example, gate 10 and unit 9.95 give 0.05, which
		// counts as arrived. Unit 8 facing Right gives -2, which also counts.
		float distance = currentRace.Gate.transform.position.x - transform.position.x;
		if (currentRace.direction == RaceDirection.Right) {
			distance *= -1;
		}
		return distance <= 0.1f;
	}

	protected void callOnArriveOnBase ()
	{
		if (OnArriveOnBase != null) {
			OnArriveOnBase ();
			OnArriveOnBase = null;
		}
	}

	/// <summary>
	/// One-shot callback, set to null after it is invoked.
	/// </summary>
	private UnitEvent OnArriveOnBase;

	protected virtual void OnIdle (AnimatorEventType type)
	{
	}

	protected virtual BaseUnit GetEnemyTarget ()
	{
		Debug.DrawLine (transform.position + Vector3.up, transform.position + Vector3.up + (Vector3.right * UnitAttackDistance * (int)currentRace.direction), Color.red);

		BaseUnit enemy = currentRace.GetFrontalEnemy (this);
		// When set, its result replaces the race's frontal enemy, even if that result is null.
		if (OverrideDetection != null) {
			enemy = OverrideDetection ();
		}
		return enemy;
	}

	protected void checkForEnemy (System.Action noEnemy = null, System.Action enemyCantBeAttacked = null, System.Action attackEnemy = null)
	{
		// While an attack is in progress nothing happens. Otherwise detection runs and exactly one
		// of the three callbacks is invoked, if given.
		if (!_canAttack) {
			return;
		}

		DetectUnit ();

		if (detectedEnemy == null) {
			if (noEnemy != null)
				noEnemy ();
		} else if (UnitAttackPower <= 0 || detectedEnemy.isIgnored || detectedEnemy.isUntouchable) {
			// We cannot attack anyone when attack power <= 0
			if (enemyCantBeAttacked != null)
				enemyCantBeAttacked ();
		} else {
			if (attackEnemy != null)
				attackEnemy ();
		}
	}

	public override bool isUntouchable {
		get {
			return bufs.HasEffect (ConcreteBufType.Untouchability);
		}
	}

	protected void addAttackCommand ()
	{
		// Expects detectedEnemy to be non-null. Clearing _canAttack pauses checkForEnemy until
		// OnAttack end, enableAttack, a forced attack or a cleared target.
		if (!detectedEnemy.isUntouchable) {
			_canAttack = false;
			DynamicUnitCommand cmd = null;
			if (OnAttackPreview != null) {
				cmd = OnAttackPreview (detectedEnemy.instanceId);
			}
			if (cmd == null) {
				cmd = new DynamicUnitCommandAttack (detectedEnemy.instanceId, attackType);
			}
			addCommand (cmd);
		}
	}

	public void addSpecialAttackCommand (DynamicUnitCommand cmd)
	{
		_canAttack = false;
		addCommand (cmd);
	}

	public void enableAttack ()
	{
		_canAttack = true;
	}

	public virtual void DetectUnit ()
	{
		if (_isPassiveMode || state == UnitState.terminated) {
			return;
		}
		Debug.DrawLine (transform.position + Vector3.up, transform.position + Vector3.up + (Vector3.right * UnitAttackDistance * (int)currentRace.direction), Color.red);
		BaseUnit unit = GetEnemyTarget ();
		if (unit != null) {
			float dist = unit.transform.position.x - transform.position.x;
			float distAbs = Mathf.Abs (dist);
			// The motor gets the range even when the target is too far.
			_motor.SetAttackTypeByRange (distAbs);
			// For example, with range 2 an enemy 1.5 away is detected, and one 2.5 away clears the
			// target.
			if (distAbs <= UnitAttackDistance) {
				detectedEnemy = unit;
				if (onDetectUnit != null) {
					onDetectUnit (unit);
				}
			} else {
				ResetSencor ();
			}
		} else {
			ResetSencor ();
		}
	}

	public void directUnitFromBase()
	{
		if (UnitDirection != currentRace.direction) {
			// Flips direction by negating its integer value, which GetEnemyTarget also uses as a
			// ±1 multiplier.
			UnitDirection = (RaceDirection)(-(int)UnitDirection);
			updateAccordingToDirection ();
		}
	}

	public void directUnitToBase()
	{
		if (UnitDirection == currentRace.direction) {
			UnitDirection = (RaceDirection)(-(int)UnitDirection);
			updateAccordingToDirection ();
		}
	}

	public void AddArmor (float adds)
	{
		Armor += adds;
	}

	public void ReduceArmor (float red)
	{
		Armor -= red;
		// Clamped at zero, e.g. 3 - 5 gives 0.
		if (Armor < 0) {
			Armor = 0;
		}
	}

	public void updateAttackSpeed()
	{
		// Recomputed from the unscaled speed, so repeated calls do not compound.
		UnitAttackSpeed = _originalAttackSpeed * bufs.getAttackSpeedMul ();
	}

	public void SetCustomState (string StateName, UnitAnimatorEvent callback)
	{
		_motor.forcedCustomState (StateName, callback, false);
	}

	public void DeleteCustomState (UnitAnimatorEvent callback)
	{
		_motor.deleteForcedCustomState (callback);
	}

	public void PlayCustomState (string name)
	{
		_motor.PlayCustomState (name);
	}

	public void ResetSencor ()
	{
		detectedEnemy = null;
	}

	public void ResetAttackPowerToOriginal ()
	{
		attackPower = originalAttackPower;
	}

	public void setAnimatorFlag (string flagName, bool value)
	{
		_motor.Animator.SetBool (flagName, value);
	}

	public void setAnimatorTrigger (string triggerName)
	{
		_motor.Animator.SetTrigger (triggerName);
	}

	public void stopUnit () {
		state = UnitState.stun;
	}

	public UnitAnimatorEvent AttackHandler;

	public Transform EffectAnchor;
	public DetectionEvent onDetectUnit;
	public OverrideDetectionEvent OverrideDetection;

	protected UnitMotor _motor;

	public override void blockAll ()
	{
		// Unlike Terminate, pending and queued attacks are dropped without being applied.
		state = UnitState.terminated;
		_commands.Clear ();
		_activeAttackCommand = null;
	}

	public void resetUnit ()
	{
		// Returns the unit to running in its race's direction, with its original attack power and
		// all base flags cleared.
		state = UnitState.run;
		directUnitFromBase ();
		UnitAttackPower = originalAttackPower;
		_canAttack = true;
		isStayOnBase = false;
		isGoingToBase = false;
	}

	protected bool _canAttack = true;

	public bool HasEffect (ConcreteBufType type)
	{
		return bufs.HasEffect (type);
	}

	public bool HasEffect(int abilityId) {
		return bufs.HasEffect (abilityId);
	}

	public void AddEffect (IUnitBufEffect effect)
	{
		bufs.AddEffect (effect);
	}

	public IUnitBufEffect GetEffect (ConcreteBufType type)
	{
		return bufs.GetEffect (type);
	}

	public IUnitBufEffect GetEffect (int abilityId)
	{
		return bufs.GetEffect (abilityId);
	}

	public void RemoveEffect (ConcreteBufType type)
	{
		if (HasEffect (type)) {
			// Expires the effect by zeroing its remaining time instead of taking it out of the
			// collection.
			GetEffect (type).timeLeft = 0;
		}
	}

	public void RemoveEffect (int abilityId)
	{
		if (HasEffect (abilityId)) {
			GetEffect (abilityId).timeLeft = 0;
		}
	}

	private bool isNewLogic ()
	{
		// Subclasses of any type not listed here take the old Update path.
		return this is SimpleUnit || this is Hero || this is Boss || this is Mirror || this is Pet;
	}

	protected virtual void checkAbilities ()
	{
	}

	public T GetConcreteProfile<T> (int unitId) where T : BaseUnitProfile
	{
		// Searches the unit's own race, then the opposing race, then the global profile. A profile
		// of the wrong type counts as not found, and the search continues.
		T unitProfile = currentRace.findUnitProfile (unitId) as T;
		if (unitProfile == null) {
			unitProfile = currentRace.against_race.findUnitProfile (unitId) as T;
		}
		if (unitProfile == null) {
			unitProfile = Profile.instance.GetBaseUnitById (unitId) as T;
		}
		return unitProfile;
	}
}

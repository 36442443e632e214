/*
 * A pet follows the nearest allied unit of its race that has no Fright effect, copies that unit's
 * state through queued state-change commands, and walks toward base when no ally is left. Setup
 * subscribes to motor events, starts the pet idle and hides its health bar, while InitializeData
 * loads its special stats from a PetProfile. Each AI tick, processAI calls checkForHeading with
 * callbacks chosen for the current state. processState then moves the pet with doFollow or
 * GoToBase and syncs its position.
 */
using UnityEngine;

public class Pet : SimpleUnit {
	/// <summary>
	/// These three values come from the PetProfile in InitializeData and stay 0 when no profile is
	/// found.
	/// </summary>
	public float SpecialDistance{ get; protected set;}
	public float SpecialChance { get; protected set;}
	public float SpecialDuration { get; protected set;}

	[SerializeField]
	private bool needScaleReverseTrace;

	protected DynamicUnit headingUnit;

	private float folowFactor;

	protected enum moveDirection{
		forward= 1,
		undirected = 0,
		backward = -1
	}

	protected moveDirection currentDirection;

	/// <summary>
	/// IsOvertake is true while the pet is more than 0.1 from its follow point on x, and also after
	/// setup or unbinding. The run branch of processAI joins an attack only when it is false.
	/// </summary>
	public bool IsOvertake { get; private set; }

	void DebugDrawCross(Vector3 point, Color col){
		Vector3 left = new Vector3 (point.x - 1, point.y, point.z);
		Vector3 right = new Vector3 (point.x + 1, point.y, point.z);
		Vector3 up = new Vector3 (point.x, point.y + 1, point.z);
		Vector3 down = new Vector3 (point.x, point.y - 1, point.z);

		Debug.DrawLine (left, right, col);
		Debug.DrawLine (up, down, col);
	}

	private bool _isVisible;

	public bool isVisible {
		get { 
			return _isVisible; 
		} 
		set { 
			// The backing field is set first, so the lambda reads the new value for each Renderer
			// under the animator's object.
			_isVisible = value;
			Transform skin = _motor.Animator.transform;
			System.Array.ForEach (skin.GetComponentsInChildren<Renderer> (), (rnd) => {
				rnd.enabled = _isVisible;});
		}
	}

	protected override void AfterSettings () {
		base.AfterSettings ();	

		//устанавливаем вогнаправление юнита
		_motor.Animator.SetInteger("Direction", 1);

		//устанавливаем методы вызываемые на состояния
		_motor.OnIdle += OnIdle;
		_motor.OnRun += OnRun;

		//устанавливаем состояние юнита
		state = UnitState.idle;

		//убираем полоску жизней
		_healthBar.gameObject.SetActive (false);
		// Starting with IsOvertake true keeps the pet out of attacks until doFollow has brought it
		// close to its heading.
		IsOvertake = true;
	}

	protected override void InitializeData() {

		isIgnored = true;
		PetProfile currentProfile = this.GetConcreteProfile<PetProfile>(id);

		if(currentProfile != null){
			SpecialDistance = currentProfile._data.distance;
			SpecialChance = currentProfile._data.activeChance;
			SpecialDuration = currentProfile._data.duration;

			this.currentProfile = currentProfile;
		}

		// The attack distance is fixed at 5 whatever the profile holds.
		UnitAttackDistance = 5f;
	}

	public void unbindPetFromHeading(){
		IsOvertake = true;
		// With headingUnit cleared, the next checkForHeading searches for the nearest ally again.
		headingUnit = null;
	}

	public void addHeadingTarget(int targetInstanceID){
		// The "as" cast leaves headingUnit null when the found unit is not a DynamicUnit.
		headingUnit = Game.instance.findUnitBuyInstanceId (targetInstanceID) as DynamicUnit;
	}

	protected void AddHeadingTargetCommand(int instanceID){
		// The heading is requested through the command queue instead of being assigned here.
		addCommand (new DynamicUnitCommandSyncTarget (instanceID), true);
	}

	protected override void processAI () {
		if(OnUnitAI != null) OnUnitAI();
		switch (state) {

		// In idle, the pet goes to base when there are no allies. It runs when a heading is just
		// found or when the existing heading is running.
		case UnitState.idle:
		case UnitState.idleWithoutRun:
			checkForHeading (
				new System.Action (() => {
					addChangeStateCommand (UnitState.gotoBase, false);
				}),
				new System.Action (() => {
					addChangeStateCommand (UnitState.run, false);
				}),
				new System.Action<UnitState> ((s) => {
					if (s == UnitState.run) {addChangeStateCommand (UnitState.run, false);}
				})
			);
			break; 
		case UnitState.attack:			
			checkForHeading (
				//no units
				new System.Action (() => {
					addChangeStateCommand (UnitState.gotoBase, false);
				}),		
				new System.Action (() => {
					// The pet attacks only while its heading is attacking and it has attack power.
					if(headingUnit.state == UnitState.attack && UnitAttackPower > 0.0f)
					addAttackCommand ();
				}),
				new System.Action<UnitState> ((s) => {
					addChangeStateCommand(s, false);
				})
			);
			break;
		case UnitState.run:
			checkForHeading (
				new System.Action (() => {
					addChangeStateCommand (UnitState.gotoBase, false);
				}),
				null,
				new System.Action<UnitState> ((s) => {
					if (s == UnitState.attack && !IsOvertake && UnitAttackPower > 0.0f) {
						Debug.Log("UNIT_ATTACK_POWER - "+ UnitAttackPower);
						// The pet takes its heading's detected enemy so both attack the same
						// target.
						detectedEnemy = headingUnit.detectedEnemy;
						addAttackCommand();
					}
					if(s == UnitState.idle) addChangeStateCommand (UnitState.idle, false);
				})
			);
			break;
		case UnitState.gotoBase:
			if(checkIfBaseArrived()){
				addChangeStateCommand(UnitState.stayOnBase,true);
				callOnArriveOnBase();
			}
			break;

		case UnitState.stayOnBase:
			// While the pet stays on base, no callback is given for the no-units case, so it stays
			// there. It starts running again once a heading exists that is not itself going to
			// base.
			System.Action idle = new System.Action (() => {
				if (headingUnit && headingUnit.state != UnitState.gotoBase) {
					addChangeStateCommand (UnitState.run, false);
				}
			});
			System.Action<UnitState> process = new System.Action<UnitState> ((s) => {
				// Copying attack or gotoBase is skipped, so a pet on base only follows into other
				// states.
				if(s != UnitState.attack && s != UnitState.gotoBase) addChangeStateCommand(s,false);
			});
			checkForHeading (null, idle, process);
			break;
		}
	}


	//variations - noUnits, haveHeading, headingStateTrace
	//noUnits - callback вызывается, когда юнитов на поле нет
	//haveHeading - callback вызывается, когда юнит найден и получен 
	//headingStateTrace - callback вызывается, для проверки состояния юнита

	protected void checkForHeading(System.Action noUnits = null, System.Action haveHeading = null, System.Action<UnitState> headingStateTrace = null){
		// A search runs only when the race has units and the pet has no heading. A nearest ally
		// with Fright is skipped, so the checks below run instead.
		if ((currentRace.created_units.Count > 0) && !headingUnit) {
			DynamicUnit unit = currentRace.GetNearestAliedUnit (this) as DynamicUnit;

			if (unit) {
				if (!unit.HasEffect (ConcreteBufType.Fright)) {
					AddHeadingTargetCommand (unit.instanceId);

					if (haveHeading != null)
						haveHeading ();
					// Returning here keeps noUnits and the state trace from also firing in the
					// same tick.
					return;
				}
			} 
		}

		//если нет юнита
		if (!headingUnit) {
			if (noUnits != null)
				noUnits ();
		} else {
			// The heading is dropped when it left created_units or is frightened; no callback runs
			// in that tick. A dead heading's state is never traced.
			if (!currentRace.created_units.Contains (headingUnit) || headingUnit.HasEffect(ConcreteBufType.Fright))
				headingUnit = null;
			//если есть юнит и наблюдедается его состояние
			else
			if (headingStateTrace != null && headingUnit.state != UnitState.death)
				headingStateTrace (headingUnit.state);
		}
	}

	//после AfterSettings() для выполнения происхожения конкретных операция с состояними 
	protected override void processState () {
		switch (state) {
		case UnitState.run:
			doFollow ();
			syncPosition ();
			break;
		case UnitState.gotoBase:
			GoToBase ();
			syncPosition ();
			break;
		}
	}

	/*
	 *	Base units movement methods 
	 */

	private void GoToBase(){
		// Moves only along x; with direction 1, speed 2 and deltaTime 0.5 the pet moves by +1.
		transform.position = transform.position + Vector3.right * (int)UnitDirection * _motor.CurrentSpeed * Time.deltaTime;
	}

	public void forceSyncPosition(){
		syncPosition ();
	}

	protected void doFollow(){
		if (headingUnit) {
			float _distOffset = - 1.5f;
			// The follow point sits 1.5 behind the heading along the race direction, so with
			// direction 1 and heading x 10 it is 8.5.
			var pp = new Vector2 (headingUnit.transform.position.x + _distOffset * (int) currentRace.direction, headingUnit.transform.position.y);
			Vector2 pos = transform.position;
			UnitDirection = (RaceDirection) Mathf.Sign (-(transform.position.x - headingUnit.transform.position.x));

			updateAccordingToDirection ();

			DebugDrawCross ((Vector3)pp, Color.green);

			// This is the fraction of the remaining distance covered at the motor's speed this
			// frame. With speed 4, deltaTime 0.02 and distance 2, it is 0.04 and the pet moves
			// 0.08. Clamping to 1 stops the pet at the point instead of passing it.
			folowFactor = Mathf.Clamp01 (Time.deltaTime * _motor.CurrentSpeed / Vector2.Distance (pos, pp));
			pos = Vector2.Lerp (pos, pp, folowFactor);
			// Only x is taken from the lerp; y and z are kept.
			transform.position = new Vector3 (pos.x, transform.position.y, transform.position.z);
			IsOvertake = Mathf.Abs(transform.position.x - pp.x) > 0.1f;
		}

	}
}

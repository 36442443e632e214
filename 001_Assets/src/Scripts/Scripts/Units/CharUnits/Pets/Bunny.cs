/*
 * Pet with no attack power that follows while in run and, once told to head to base, paces back
 * and forth in front of its own gate.
 */
using UnityEngine;

public class Bunny : Pet {

	private float strollingFactor;

	protected override void InitializeData(){
		base.InitializeData ();
		// The handler is assigned rather than added, replacing other handlers, and it nulls itself
		// after the first run, so attack power is zeroed only once.
		OnInitializtionComplete = delegate() {
			UnitAttackPower = 0.0f;
			OnInitializtionComplete = null;
		};
	}

	protected override void AfterSettings () {
		base.AfterSettings ();
		setState (UnitState.run);
	}

	protected override void processAI () {

		if(OnUnitAI != null) OnUnitAI();

		if(state == UnitState.run)
			checkForHeading(
				new System.Action(()=>{addChangeStateCommand(UnitState.gotoBase,false);}),
				null,
				new System.Action<UnitState>((s)=>{
					if(s == UnitState.idle && !IsOvertake) 
						addChangeStateCommand(UnitState.idle,false);
				})
			);

		if(state == UnitState.gotoBase )
			checkForHeading(null,
				new System.Action(()=>{addChangeStateCommand(UnitState.run,false);})
			);


	}

	//после AfterSettings() для выполнения происхожения конкретных операция с состояними 
	protected override void processState () {
		switch (state) {
		case UnitState.run:
			doFollow ();
			syncPosition ();
			break;
		case UnitState.gotoBase:
			Stroling ();
			syncPosition ();
			break;
		}
	}

	private void Stroling(){
		
		// strollingFactor bounces between 0 and 0.9; with gates 10 apart, speed 2 and 0.02 s
		// frames, each frame adds 0.004, so one leg takes about 4.5 s. The direction's integer
		// value both flips the sprite scale and signs the step.
		if(strollingFactor <= 0) currentDirection = moveDirection.forward; // сменить направление
		if(strollingFactor >= 0.9f) currentDirection = moveDirection.backward; // сменить направление

		transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * (int)currentDirection, transform.localScale.y,transform.localScale.z);

		// Despite its name, time holds the distance between the two gates along x, and the pet's x
		// is lerped from its own gate across that span.
		float time = Mathf.Abs(currentRace.Gate.transform.position.x - currentRace.against_race.Gate.transform.position.x);
		strollingFactor += (int)currentDirection * Mathf.Clamp01 ( Time.deltaTime * _motor.CurrentSpeed / time);

		Vector3 pos = transform.position;
		pos.x =  Mathf.Lerp(currentRace.Gate.transform.position.x,currentRace.Gate.transform.position.x + time, strollingFactor);
		transform.position = pos;
	}

}

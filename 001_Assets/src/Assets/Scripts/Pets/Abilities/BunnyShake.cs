/*
 * Runs a pet ability that drops onto enemies, stuns them and later gets back up. During AI
 * updates, once the opposing race has at least three units, it occasionally requests the ability
 * for enemies within SpecialDistance + 4 on x. Execution stores the targets and plays attack_in.
 * The end of attack_in stuns each target still found. The attack state then leaves through
 * attack_out, whose end clears OnTheGround and resumes running.
 */
using taltalia;

using System.Collections.Generic;

using UnityEngine;

using taltalia.model;
using taltalia.abilities;
using taltalia.abilities.events;


public class BunnyShake : PetAbility
{
	private const int DROP_CHANCE = 15;
	private const int TAKE_CHANCE = 30;
	private List<UnitStatus> targets = new List<UnitStatus>();
	private float TakeTime;
	private float DropTime;
	private bool OnTheGround;

	public override int GetAbilityID ()
	{
		return 11302;
	}

	protected override void OnInitialize ()
	{
		base.OnInitialize ();
		unit.OnUnitAI += OnUnitAIUpdate;
		unit.SetCustomState ("attack_in", OnStartAttackState);
		unit.SetCustomState ("attack", OnAttackState);
		unit.SetCustomState ("attack_out", OnEndAttackState);
	}

	private void OnStartAttackState (AnimatorEventType type)
	{
		if (type == AnimatorEventType.end && targets != null && targets.Count > 0) {
			foreach (UnitStatus target in targets) {
				DynamicUnit enemy = Game.instance.findUnitBuyInstanceId (target.ID) as DynamicUnit;
				if (enemy != null)
					enemy.AddEffect (new StunBufEffect (pet.SpecialDuration, enemy, abilityPrefab));
			}
		}
	}

	private void OnAttackState (AnimatorEventType type)
	{
		if (type == AnimatorEventType.update) {
			TakeTime += Time.deltaTime;
			// When the own race has no created units, chance equals TAKE_CHANCE, so the roll
			// always passes and only the timer window decides.
			float chance = (currentRace.created_units.Count > 0) ? Random.Range (0, 100) : TAKE_CHANCE;
			// (int)TakeTime % 3 == 0 holds for TakeTime in [0,1), [3,4) and so on, so the roll
			// repeats every frame inside those windows.
			if ((int)TakeTime % 3 == 0 && chance <= TAKE_CHANCE) {
				unit.PlayCustomState ("attack_out");
			}
		}
	}

	private void OnEndAttackState (AnimatorEventType type)
	{
		if (type == AnimatorEventType.end) {
			OnTheGround = false;
			TakeTime = 0f;
			unit.setState (UnitState.run);
		}
	}

	private void OnUnitAIUpdate ()
	{
		if (currentRace.against_race.created_units.Count >= 3 && !OnTheGround) {
			DropTime += Time.deltaTime;
			float chance = Random.Range (0, 100);
			// Rolls of 0 through 15 pass, which is 16 of 100.
			if ((int)DropTime % 3 == 0 && chance <= DROP_CHANCE) {
				List<DynamicUnit> enemies = currentRace.against_race.created_units.FindAll (n => Mathf.Abs (n.transform.position.x - transform.position.x) <= pet.SpecialDistance + 4f);
			
				OnTheGround = true;
				// Starting at 1 keeps the next drop out of the [0,1) window, so it waits until
				// DropTime reaches 3.
				DropTime = 1;
				
				var bunnysTarget = new List<SharedUnitTarget> ();
				foreach (DynamicUnit enemy in enemies) {
					bunnysTarget.Add (new SharedUnitTarget {ID = enemy.instanceId});
				}

				SendRequestAbility (bunnysTarget);
			}
		}
	}

	protected override void OnEndAbility (AbilityEvent aEvent)
	{

	}

	protected override void OnExecution (AbilityEvent aEvent)
	{
		this.targets = aEvent.Targets;
		unit.PlayCustomState ("attack_in");
		unit.setState (UnitState.entrance);
	}
}

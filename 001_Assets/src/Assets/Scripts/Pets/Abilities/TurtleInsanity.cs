/*
 * Runs a turtle pet ability in which the turtle runs across the screen and flags enemies it
 * passes. An attack preview may return an ability command aimed at all opposing units. Execution
 * stores those targets, fires ShellTrigger and marks the feather run. ShellOut detaches the shell
 * and arms a callback. FeathersRun moves the turtle, gives nearby targets the FeatherRun effect,
 * and wraps the turtle from one screen side to the other. Once the turtle is back near its origin,
 * the callback ends those effects and ShellIn slides it home, reattaches the shell and idles the
 * unit.
 */
using taltalia;

using System.Collections.Generic;

using UnityEngine;

using taltalia.model;
using taltalia.abilities;
using taltalia.abilities.events;

public class TurtleInsanity : PetAbility
{
	[SerializeField]
	private GameObject turtle;

	[SerializeField]
	private GameObject shell;

	/// <summary>
	/// Saved at initialization so that ShellIn can reattach the shell after ShellOut detached it.
	/// </summary>
	private Transform shellParent;

	private
	List<UnitStatus> targets = new List<UnitStatus> ();
	private
	bool needShell = false;
	private
	bool featherRun = false;
	private
	float ShellInFactor = 0f;
	private
	TurtleFeatherRunEvent onFeatherRunEnd;

	public override int GetAbilityID ()
	{
		return 11303;
	}

	protected override void OnInitialize ()
	{
		base.OnInitialize ();
		unit.OnAttackPreview += OnPetAttack;
		unit.SetCustomState ("FeathersRun", OnFeathersRun);
		unit.SetCustomState ("ShellIn", OnShellIn);
		unit.SetCustomState ("ShellOut", OnShellOut);
		shellParent = shell.transform.parent;
	}

	private DynamicUnitCommand OnPetAttack (int TargetInstanceID)
	{
		// Random.Range(0, 100) yields 0 to 99, so a SpecialChance of 20 passes 21 of 100 rolls.
		if (!pet.hasCommands () && Random.Range (0, 100) <= pet.SpecialChance && 
			!featherRun && 
			againstRace.created_units.Count > 0) {
			List<SharedUnitTarget> targets = new List<SharedUnitTarget> ();
			foreach (DynamicUnit enemy in againstRace.created_units) {
				targets.Add (new SharedUnitTarget {ID = enemy.instanceId});
			}
			return CreateAbilityCommand (targets);
		}
		return null;
	}

	private void OnShellOut (AnimatorEventType type)
	{
		if (type == 0) {
			onFeatherRunEnd = OnFeatherRunOver;
			// Unparenting leaves the shell in place in the world while the turtle moves away.
			shell.transform.SetParent (null);
		}
		
		if (type == AnimatorEventType.end) {
			featherRun = true;
		}
	}

	private void OnShellIn (AnimatorEventType type)
	{
		if (type == AnimatorEventType.update) {
			Vector3 localPos = turtle.transform.localPosition;
			// Dividing the step by |x| makes Lerp move exactly MaxSpeed * deltaTime units. For x =
			// 5, MaxSpeed 10 and deltaTime 0.02, the factor is 0.04 and x becomes 4.8. When the
			// step exceeds |x|, Lerp clamps the factor to 1 and x lands on 0.
			ShellInFactor = Time.deltaTime * unit.MaxSpeed / Mathf.Abs(localPos.x);
			localPos.x = Mathf.Lerp (turtle.transform.localPosition.x, 0, ShellInFactor);
			turtle.transform.localPosition = localPos;
		}
		
		if (type == AnimatorEventType.end) {
			featherRun = false;
			ShellInFactor = 0f;
			shell.transform.SetParent (shellParent);
			shell.transform.localPosition = Vector3.zero;
			shell.transform.localRotation = Quaternion.identity;
			unit.setState (UnitState.idle);
		}
	}

	private void OnFeathersRun (AnimatorEventType type)
	{
		if (type == AnimatorEventType.update) {
			FeatherTraceNearEnemy ();
			turtle.transform.position += Vector3.right * unit.MaxSpeed * Time.deltaTime * (int)currentRace.direction;
			float turtleScreenX = Camera.main.WorldToScreenPoint (turtle.transform.position).x;

			if (Mathf.Abs (turtle.transform.localPosition.x) < 2.5f && needShell) {
				needShell = false;
				if (onFeatherRunEnd != null) {
					// Clearing the delegate ensures the effects are ended only once per run.
					onFeatherRunEnd ();
					onFeatherRunEnd = null;
				}
				Debug.Log ("GoToShell");
				unit.setAnimatorTrigger ("ShellTrigger");
			}

			// The turtle counts as off screen once it is 75 pixels past the edge it runs toward.
			// It then reappears 75 pixels beyond the opposite edge, and needShell lets it stop
			// when it nears its origin.
			if (currentRace.direction == RaceDirection.Left ? turtleScreenX + 75 <= 0f : turtleScreenX - 75 >= Screen.width) {
				float rightPositionX = (currentRace.direction == RaceDirection.Right) ? -75 : Screen.width + 75;
				rightPositionX = Camera.main.ScreenToWorldPoint (Vector3.right * rightPositionX).x;
				turtle.transform.position = new Vector3 (rightPositionX, turtle.transform.position.y, turtle.transform.position.z);
				needShell = true;
			}
		}
	}

	private void OnFeatherRunOver ()
	{
		foreach (UnitStatus target in targets) {
			DynamicUnit enemy = Game.instance.findUnitBuyInstanceId (target.ID) as DynamicUnit;
			if (enemy && enemy.HasEffect (ConcreteBufType.FeatherRun)) {
				enemy.GetEffect (ConcreteBufType.FeatherRun).timeLeft = 0;
			}
		}
	}

	private void FeatherTraceNearEnemy ()
	{
		foreach (UnitStatus target in targets) {
			DynamicUnit enemy = Game.instance.findUnitBuyInstanceId (target.ID) as DynamicUnit;
			if (enemy) {
				if (Mathf.Abs (enemy.transform.position.x - turtle.transform.position.x) < pet.SpecialDistance + 3f && 
					!enemy.HasEffect (ConcreteBufType.FeatherRun)) {
					enemy.AddEffect (new FeatherRunBufEffect (enemy));
				}
			}
		}
	}

	protected override void OnEndAbility (AbilityEvent aEvent)
	{
	}

	protected override void OnExecution (AbilityEvent aEvent)
	{
		targets = aEvent.Targets;
		unit.setState (UnitState.entrance);
		unit.setAnimatorTrigger ("ShellTrigger");
		featherRun = true;
		pet.unbindPetFromHeading ();
	}
}

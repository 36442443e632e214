/*
 * Lets a unit leap forward past an enemy instead of attacking it, unless the situation calls for a
 * plain attack. OnAttackPreview picks between an ordinary attack command and an ability request
 * for the previewed enemy. When the ability executes, the "Special" custom state plays, and its
 * update callbacks (routed to OnSpecial) push the unit along its race direction each frame. When
 * the animation ends, attacking is re-enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class OverheadJumpAbility : UnitAbility
{
		public const float ABILITY_JUMP_SPEED = 5.5f;
		public const float ABILITY_MIN_DISTANCE_TO_ENEMY_GUARD = 1f;
		
		private float jumpFactor = 0;
		private bool isAttackMode = false;

		protected override void OnInitialize ()
		{
				base.OnInitialize ();

				unit.SetCustomState("Special", OnSpecial);
		
				if (unit.isPassiveMode)//HACK 
						return;
				
				unit.OnAttackPreview += OnAttackPreview;
		}
		
		private DynamicUnitCommand OnAttackPreview (int EnemyInstanceID)
		{
				BaseUnit target = Game.instance.findUnitBuyInstanceId (EnemyInstanceID);
				// Falls back to a normal attack when the target is the enemy gate or a Boss, when
				// attack mode is already latched, or when the unit is nearer the enemy guard than
				// Info.jumperOffDistance.
				if (unit.currentRace.against_race.Gate.Equals (target) || target is Boss || isAttackMode || 
						UnitPositionHelper.distanceToEnemyGuard (unit) < Info.jumperOffDistance) {
						// Only this class can set the private flag and nothing here clears it, so
						// after one plain attack every later preview also attacks.
						isAttackMode = true;
						return new DynamicUnitCommandAttack (EnemyInstanceID, unit.attackType);
				}
				
				unit.onDetectUnit = null; //HACK
				
				List<SharedUnitTarget> targets = new List<SharedUnitTarget> ();
				targets.Add (UnitAbility.makeAbilityTarget (unit, target));
				return CreateAbilityCommand (targets);
		}
		
		protected override void OnExecution (AbilityEvent aEvent)
		{
				Debug.LogError ("Execution");
				unit.PlayCustomState ("Special");
		}
		
		private void OnSpecial (AnimatorEventType type)
		{
				if (type == AnimatorEventType.update) {
						Vector2 curPos = (Vector2)transform.position;
						// With a direction of ±1 the distance is 1, so the step is deltaTime * 5.5
						// units. For example, 0.02 s gives a factor of 0.11, and the lerp moves
						// 0.11 units that frame.
						jumpFactor = Mathf.Clamp01 (Time.deltaTime * ABILITY_JUMP_SPEED / Vector2.Distance (curPos, curPos + Vector2.right * (int)unit.currentRace.direction));
						curPos = Vector2.Lerp (transform.position, transform.position + Vector3.right * (int)unit.currentRace.direction, jumpFactor);
						curPos.x = UnitPositionHelper.clampUnitPosition (curPos.x, unit);
						transform.position = curPos;
				}
				
				// Resets the factor and hands control back to normal attacking once the jump
				// animation finishes.
				if (type == AnimatorEventType.end) {
						jumpFactor = 0;
						unit.enableAttack ();
				}
		}
}

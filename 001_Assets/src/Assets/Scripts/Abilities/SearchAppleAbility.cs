/*
 * Runs a boss ability that searches enemies for an apple. When the boss has no commands, it
 * requests the ability with every enemy in range as a target. The execution event picks the search
 * or found animation state. Custom events in the search state step through the targets in a cycle,
 * and the ability's end may reset the boss.
 */
using taltalia;
using taltalia.abilities;
using taltalia.model;
using taltalia.abilities.events;

using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SearchAppleAbility : BossAbility
{
		/// <summary>
		/// Random.Range(0, 100) yields 0 to 99, and 34 exceeds 0 through 33, so 34 of 100 rolls
		/// reset the boss.
		/// </summary>
		private const int APPLE_CHANCE = 34;

		[SerializeField]
		private Transform itemsContainer;

		/// <summary>
		/// Only grows between resets and is always read modulo the target count.
		/// </summary>
		private
		int CurrentIndex = 0;

		private
		List<UnitStatus> targets = new List<UnitStatus> ();

		protected override void OnInitialize ()
		{
				base.OnInitialize ();
				isCanBeSynchronized = false;
				unit.SetCustomState ("SpecialAppleSearch", OnThrowThings);
				unit.SetCustomState ("SpecialAppleFound", OnEatApple);
		}

		protected override void requestAbility ()
		{
				// isRequested blocks repeat requests; if no enemy array comes back, nothing is
				// sent and the flag stays unset, so a later call retries.
				if (!unit.hasCommands () && !isRequested) {
						DynamicUnit[] targets = unit.currentRace.GetAllEnemiesInRange (transform.position, ability.GetValue ("Range"));
						if (targets != null) {
								List<SharedUnitTarget> rawTargets = new List<SharedUnitTarget> ();
								foreach (var target in targets) {
										rawTargets.Add (new SharedUnitTarget { ID = target.instanceId });
								}

								SendRequestAbility (rawTargets);
								isRequested = true;
						} else {
								Debug.Log ("not found any unit in seeing range!!! \n ability will be skiped!!!");
						}
				}
		}

		protected override void OnExecution (AbilityEvent aEvent)
		{
				base.OnExecution (aEvent);
				targets = aEvent.Targets;
				// The found state plays only when the boss's own instance id is among the event
				// targets.
				if (targets.Find (trg => trg.ID == unit.instanceId) == null) {
						unit.PlayCustomState ("SpecialAppleSearch");
				} else {
						unit.PlayCustomState ("SpecialAppleFound");
				}
		}

		protected override void OnEndAbility (AbilityEvent aEvent)
		{
				base.OnEndAbility (aEvent);
				if (APPLE_CHANCE > Random.Range (0, 100)) {
						(unit as Boss).resetBoss ();
				}
		}

		private void OnThrowThings (AnimatorEventType type)
		{


				if (type == AnimatorEventType.custom) {
						// With 3 targets, indexes 0 and 1 update those targets, and at index 2 (2
						// % 3 == 2) a request for that target is sent. If the ability is active or
						// the unit is passive, the else branch runs instead and the cycle wraps
						// back to target 0.
						if (CurrentIndex % targets.Count == targets.Count - 1 && !isActive && !unit.isPassiveMode) {
								

								var FoundAppleTargetGroup = new List<SharedUnitTarget>();
								FoundAppleTargetGroup.Add(new SharedUnitTarget { ID = targets[CurrentIndex % targets.Count].ID});
								SendRequestAbility(FoundAppleTargetGroup, false, 10);
								CurrentIndex = 0; // HACK
						} else {
								var target = targets [CurrentIndex % targets.Count];
								setUnitHealthChecked (target.ID, (float)target.HP);
								// Exactly one random child of itemsContainer stays active per
								// step.
								var spawnIndex = Random.Range (0, itemsContainer.childCount);
								for (int index = 0; index < itemsContainer.childCount; index++) {
										itemsContainer.GetChild (index).gameObject.SetActive (index == spawnIndex);
								}
								CurrentIndex++;
						}
				}
		}
		
		private void OnEatApple(AnimatorEventType type)
		{
				if (type == AnimatorEventType.end) {
						UnitStatus target = targets[0];
						unit.setHealthChecked(_packetIndex, (float)target.HP);
				}
		}

	protected override IEnumerator AbilityTimeTracer(AbilityEvent aEvent)
    {
        yield return new WaitForSeconds(ability.GetValue("Duration"));
    }

		public override int GetAbilityID ()
		{
				return 11202;
		}
}

/*
 * For each target in an executed event, spawns the ability prefab at the unit's effect anchor and
 * flies it to that target. The target's HP value is applied only when the sphere arrives. The
 * flights run as coroutines on a separate holder GameObject created at initialisation, so they
 * keep going after this component is destroyed. OnDestroy asks the holder to remove itself once
 * its count of running flights falls to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public class ShahmanSpherelightingAbility : UnitAbility
{

		UnitProfile currentProfile;
		sphereLightCoroutineHolder coroutiner;

		protected override void OnInitialize ()
		{
				base.OnInitialize ();
				currentProfile = unit.currentProfile as UnitProfile;
				// The holder's name combines the unit name and instance ID to tell holders apart.
				coroutiner = new GameObject ("_spherelightCoroutiner" + unit.name + ":iID" + unit.instanceId).AddComponent<sphereLightCoroutineHolder> ();
		}

		protected override void OnExecution (AbilityEvent ability)
		{
				// A null Targets list is treated as having no targets.
				int count = (ability.Targets != null) ? ability.Targets.Count : 0;
				for (int index = 0; index < count; index++) {
						BaseUnit target = Game.instance.findUnitBuyInstanceId (ability.Targets [index].ID);
						if (target != null) {
								GameObject spherelight = Instantiate (abilityPrefab);
								spherelight.transform.position = unit.EffectAnchor.position;
								if(coroutiner != null)
										coroutiner.AddCaroutine(SpherelightFly (spherelight.transform, target.transform, (float)ability.Targets [index].HP));
								else Debug.Log("Spherelight coroutiner has been destroyd");
						} else {
								Debug.LogError ("enemy not found: instanceId=" + ability.Targets [index].ID);
						}
				}
		}

		IEnumerator SpherelightFly (Transform spherelight, Transform aim, float hpAfterAttack)
		{
				float factor = 0, distance = 0;
				do {
						// If the target disappears mid-flight, the sphere is destroyed and no
						// health is applied.
						if (!aim) {
								Destroy (spherelight.gameObject);
								yield break;
						}

						distance = Mathf.Abs(spherelight.position.x - aim.position.x);
						// The factor accumulates and the lerp starts from the current position, so
						// the sphere speeds up. For example, a distance of 2 at 0.02 s adds 0.02
						// in that frame.
						factor += Mathf.Clamp01 (Time.deltaTime * 2 / distance);
						spherelight.position = Vector3.Lerp (spherelight.position, aim.position + Vector3.up, factor);
						yield return null;
				} while (distance > 0.1f);
				
				Destroy (spherelight.gameObject);
				aim.GetComponent<BaseUnit> ().setHealthChecked (_packetIndex, hpAfterAttack);
		}
		
		private void OnDestroy()
		{
				coroutiner.DelayDestroy();
		}

}

public class sphereLightCoroutineHolder : MonoBehaviour
{
		/// <summary>
		/// Number of started routines that have not yet finished.
		/// </summary>
		int counter = 0;

		public void AddCaroutine (IEnumerator routine)
		{
				counter++;
				StartCoroutine (coroutineTracer (routine));
		}

		IEnumerator coroutineTracer (IEnumerator routine)
		{
				// Yielding on the nested coroutine waits for the flight to complete before
				// decrementing.
				yield return StartCoroutine (routine);
				counter--;
		}

		public void DelayDestroy ()
		{
				StartCoroutine (DestroyRoutine ());
		}

		IEnumerator DestroyRoutine ()
		{
				// Delays destruction until every traced flight has finished.
				while (counter > 0) {
						yield return null;
				}

				Destroy (this.gameObject);
		}
}

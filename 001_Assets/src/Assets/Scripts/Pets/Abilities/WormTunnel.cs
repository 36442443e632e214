/*
 * Pet ability that requests a tunnel on attack preview when the pet is far enough from the enemy
 * gate and no tunnel exists. isRequested blocks further requests until OnExecution clears it.
 * Execution builds an entrance and an exit from the prefab plus a Tunnel initialised with the
 * event's SubParam. SetupTargetInTunnel then hands units to that tunnel.
 */
using taltalia;


using UnityEngine;
using UnityEngine.UI;

using taltalia.model;
using taltalia.abilities;
using taltalia.abilities.events;

public class WormTunnel : PetAbility
{
		private const int MAX_TUNNEL_RANGE = 10;
		private const int MIN_TUNNEL_RANGE = 4;
		private const int ALLOWED_DIST_TO_GATE = 5;
		/// <summary>
		/// Tested with Unity's object truthiness, so a destroyed tunnel allows a new request.
		/// </summary>
		private Tunnel CurrentTunnel;
	
		public override int GetAbilityID ()
		{
				return 11301;
		}

		protected override void OnInitialize ()
		{
				base.OnInitialize ();
				unit.OnAttackPreview += OnUnitAttack;
		}
	
		private DynamicUnitCommand OnUnitAttack (int instanceID)
		{
				Debug.Log ("ATTACK PREVIEW EVENT");
				if (!isRequested) {
						var distanceToEnd = 0f;
						var tunnelPosition = 0f;
						// For example, with the gate at x=20 and the pet at x=5, the value is 15 -
						// 4 = 11, which is above 5, so a request is made.
						var distanceToUnit = Mathf.Abs (againstRace.Gate.transform.position.x - transform.position.x) - MIN_TUNNEL_RANGE;
						if (distanceToUnit > ALLOWED_DIST_TO_GATE && !CurrentTunnel) {
								// Random.Range(4, 10) gives 4 to 9. Because the distance to the
								// gate exceeds 9 here, a draw of 4 always leaves more than 5, so
								// the loop ends.
								while (distanceToEnd < ALLOWED_DIST_TO_GATE) {
										tunnelPosition = Random.Range (MIN_TUNNEL_RANGE, MAX_TUNNEL_RANGE);
										var distanceToGate = Mathf.Abs (currentRace.against_race.Gate.transform.position.x - transform.position.x);
										distanceToEnd = Mathf.Abs (tunnelPosition - distanceToGate);
								}
								
								isRequested = true;
								// The request carries the pet's x truncated to an int, with no
								// targets.
								return CreateAbilityCommand (null, (int)transform.position.x);
						}
				}
				return null;
		}

		protected override void OnEndAbility (AbilityEvent aEvent)
		{

		}

		protected override void OnExecution (AbilityEvent aEvent)
		{
				var enterObject = Instantiate (abilityPrefab);
				var exitObject = Instantiate (abilityPrefab);
				var tunnelObject = new GameObject ("DiggedPit");
				CurrentTunnel = tunnelObject.AddComponent<Tunnel> ();
				CurrentTunnel.init (unit as Pet, enterObject.transform, exitObject.transform, aEvent.SubParam, currentRace);
				isRequested = false;
		}
	
		public void SetupTargetInTunnel (DynamicUnit target)
		{
				// Forwards the unit only while a live tunnel exists.
				if (CurrentTunnel) {
						CurrentTunnel.SetTunnelUnit (target);
				}
		}
}

/*
 * Base for pet abilities; caches the unit as a Pet, along with its race and the opposing race.
 */
using UnityEngine;

using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;

public abstract class PetAbility : BaseAbility
{
		protected bool isRequested = false;
		protected Race currentRace;
		protected Race againstRace;
		protected Pet pet;

		protected override void OnInitialize ()
		{
				base.OnInitialize ();
				// Uses `as`, so pet is null when the unit is not a Pet.
				pet = unit as Pet;
				currentRace = unit.currentRace;
				againstRace = currentRace.against_race;
		}
}

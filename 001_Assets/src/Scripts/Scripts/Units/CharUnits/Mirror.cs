/*
 * Unit built from its id's unit info; attack distance becomes 3 after initialization.
 */
using UnityEngine;

public class Mirror : DynamicUnit {
	protected override void InitializeData(){
		currentProfile = new UnitProfile(Info.GetUnitById (id)); 
		OnInitializtionComplete += OnInitComplete;
	}

	private void OnInitComplete(){
		UnitAttackDistance = 3f;
	}
}

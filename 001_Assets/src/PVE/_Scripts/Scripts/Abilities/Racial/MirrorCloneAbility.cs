/*
 * Moves a cloned minion two units behind this object. It hides the clone's health bar and freezes
 * it in place once the clone finishes initializing.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;
using UnityEngine;

public class MirrorCloneAbility : UnitAbility
{
	public MirrorCloneAbility() : base() { }

	 protected override void OnExecution(AbilityEvent aEvent)
    {   
    	UnitStatus   unitStatus = aEvent.Targets[0];
        DynamicUnit minion = Game.instance.findUnitBuyInstanceId(unitStatus.ID) as DynamicUnit;
        // With race direction 1 the minion is placed at x − 2, and with −1 at x + 2.
        minion.transform.position = this.transform.position - Vector3.right*(int)unit.currentRace.direction*2;
        minion.healthAnchor.gameObject.SetActive(false);
        // Speed 0 and attack distance 5 are applied only when the minion's initialization
        // completes.
        minion.OnInitializtionComplete = () =>
        {
        	Debug.LogError("minion initialization complete");
        	minion.MaxSpeed = 0;
        	minion.UnitAttackDistance = 5;
        };
    }
}

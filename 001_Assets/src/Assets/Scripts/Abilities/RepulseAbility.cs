/*
 * Plays the "SpecialStart" custom state each time the ability executes.
 */
using taltalia.abilities;
using taltalia.abilities.events;

public class RepulseAbility : UnitAbility {
	protected override void OnExecution (AbilityEvent aEvent)
	{
		unit.PlayCustomState("SpecialStart");
	}
}

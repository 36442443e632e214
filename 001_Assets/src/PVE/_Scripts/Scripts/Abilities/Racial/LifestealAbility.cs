/*
 * Sets the unit's health to the HP of the event's first target.
 */
using taltalia.abilities.events;
using taltalia.model;


public class LifestealAbility: UnitAbility
{

    public LifestealAbility() : base()
    {}

     protected override void OnExecution(AbilityEvent aEvent)
    {
        unit.setHealthChecked(_packetIndex, (float)aEvent.Targets[0].HP);
    }
}

using taltalia.abilities.events;
using taltalia.model;

using QuasaRen.AU;

public class LifestealAbility: UnitAbility
{

    public LifestealAbility() : base()
    {}

     protected override void OnExecution(AbilityEvent aEvent)
    {
        unit.setHealthChecked(_packetIndex, aEvent.Targets[0].HP);
    }
}

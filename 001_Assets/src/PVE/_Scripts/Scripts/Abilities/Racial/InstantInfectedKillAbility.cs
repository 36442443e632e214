/*
 * Plays the unit's Special animation against a target that is not yet infected.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;


public class InstantInfectedKillAbility : UnitAbility
{
    public InstantInfectedKillAbility() : base()
    {}

    protected override void OnExecution(AbilityEvent a)
    {
        UnitStatus unitStatus = a.Targets[0];
        DynamicUnit opponent = (DynamicUnit)Game.instance.findUnitBuyInstanceId(unitStatus.ID);
        // A target that cannot be found, or that already carries Infected, gets no animation.
        if (opponent != null && !opponent.HasEffect(ConcreteBufType.Infected))
        {
             unit.PlayCustomState("Special");
        }
    }
}

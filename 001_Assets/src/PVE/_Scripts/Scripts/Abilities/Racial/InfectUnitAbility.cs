/*
 * Infects the first target of an ability event for the event's seconds, unless that unit can't be
 * found or already holds this ability's effect.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;


public class InfectUnitAbility:UnitAbility
{

    public InfectUnitAbility() : base()
    {}

    protected override void OnExecution(AbilityEvent a)
    {
        UnitStatus  unitStatus = a.Targets[0];
        DynamicUnit opponent = (DynamicUnit)Game.instance.findUnitBuyInstanceId(unitStatus.ID);
        if(opponent != null && !opponent.HasEffect(a.AbilityID))
            opponent.AddEffect(new InfectEffect(unitStatus.Effect.Seconds, opponent, abilityPrefab));
    }
}

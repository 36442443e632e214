/*
 * Puts the first target of an ability event to sleep for the event's seconds, after playing the
 * caster's "Special" state, unless that target can't be found or already holds this ability's
 * effect.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;


public class HypnoSleepAbility:UnitAbility
{

    public HypnoSleepAbility() : base()
    {}

    protected override void OnExecution(AbilityEvent a)
    {
        UnitStatus unitStatus = a.Targets[0];

        DynamicUnit opponent = (DynamicUnit)Game.instance.findUnitBuyInstanceId(unitStatus.ID);

        if (opponent != null && !opponent.HasEffect(a.AbilityID))
        {
            unit.PlayCustomState("Special");
            opponent.AddEffect(new HypnoSleepEffect(unitStatus.Effect.Seconds, opponent, abilityPrefab));
        }

    }
}

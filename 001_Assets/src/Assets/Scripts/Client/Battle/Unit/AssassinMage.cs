/*
 * Switches the unit between ranged and melee attacks based on the enemy army. When every unit the
 * opposing race has created is transformed, attack distance drops to 1; otherwise the distance
 * captured after initialization is restored and attacking is re-enabled. The check runs from the
 * AI step only while no commands are queued.
 */
using UnityEngine;

public class AssassinMage : SimpleUnit
{
    public enum AssassinMageAttackMode
    {
        LongRangeShot = 0,
        MeleeStuffHit = 1
    }

    private AssassinMageAttackMode mode;
    private BattleField bf;

    private float originalAttackDistance;

    protected override void AfterSettings()
    {
        base.AfterSettings();
        bf = Game.instance.battleField;
        // The distance is read in the completion callback, after settings are applied, so
        // switching back to ranged restores the configured value.
        OnInitializtionComplete = () =>
            {
                originalAttackDistance = UnitAttackDistance;
            };
    }
    
    protected override void processAI()
    {
        base.processAI();
        if (!hasCommands())
        {
            isAllUnitsTransformated();
        }
    }

    void isAllUnitsTransformated()
    {
        int allUnitsCount = currentRace.against_race.created_units.Count;
        int transformated = currentRace.against_race.created_units.FindAll(un => un.isTransformed).Count;


        // An empty enemy army does not count as all transformed, so it keeps or restores ranged
        // mode.
        if (allUnitsCount > 0 && transformated == allUnitsCount)
        {
            if (mode.Equals(AssassinMageAttackMode.LongRangeShot))
            {
                mode = AssassinMageAttackMode.MeleeStuffHit;
                UnitAttackDistance = 1;
            }
        }
        else if(mode.Equals(AssassinMageAttackMode.MeleeStuffHit))
        {
            mode = AssassinMageAttackMode.LongRangeShot;
            UnitAttackDistance = originalAttackDistance;
            enableAttack();
        }

    }

}

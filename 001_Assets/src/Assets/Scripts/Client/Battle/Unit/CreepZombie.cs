using UnityEngine;
using System;

// infect creep unit, for "termite" buf.
// it become parametrized SimpleUnit ( with stats and race that set by infection point) 
// and immediately left the screen.
// we need it for set new position of unit (not only UnitProfile but DynamicUnit)
// Change(80901) добавлен функционал, чтобы зомби не атаковал ворота

public class CreepZombie : SimpleUnit
{
    override protected BaseUnit GetEnemyTarget()
    {
        var enemy = base.GetEnemyTarget();
        if (enemy != currentRace.against_race.Gate)
            return enemy;
        else
            return null;
    }
	
	private Boolean _isOutOfScreenSent;

    override protected void processAI()
    {
        base.processAI();

        switch (state)
        {
            case UnitState.run:
                checkForOutOfScreen();
                break;
            default:
                break;
        }
    }

    void checkForOutOfScreen()
    {
        if (_isOutOfScreenSent)
        {
            return;
        }

        var unitPos = Camera.main.WorldToScreenPoint(transform.position).x;

        if (currentRace.direction == RaceDirection.Left ?
            unitPos + UnitConfig.LEAVE_SCREEN_DESTROY_OFFSET <= 0 :
            unitPos - UnitConfig.LEAVE_SCREEN_DESTROY_OFFSET >= Screen.width)
        {
            _isOutOfScreenSent = true;
            addCommand(new DynamicUnitCommandDeleteUnit(), true);
        }
    }
}

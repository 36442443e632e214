/*
 * Boss trap ability that sends one target-less request and plays MirrorTrap on execution. Every
 * Mirror the race creates afterwards is moved to the battlefield center.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.enums;
using taltalia.model;
using customCollection;
using UnityEngine;

public class MirrorTrapAbility : BossAbility
{
	public MirrorTrapAbility()
    {}

    protected override void OnInitialize()
    {
        base.OnInitialize();
        isCanBeSynchronized = false;
        // Subscribed after the base initialization. From then on every unit created by this race
        // passes through OnUnitCreate.
        unit.currentRace.OnUnitCreate += OnUnitCreate;
    }

    void OnUnitCreate(BaseUnit createdUnit)
    {
        if(createdUnit is Mirror)
        {
            createdUnit.transform.position = Game.instance.battleField.BattlefieldCenter.position;
        }
    }

    /// <summary>
    /// Sends at most once while isRequested stays set, and only when the unit has no commands.
    /// </summary>
    protected override void requestAbility()
    {
        if (!unit.hasCommands() && !isRequested)
        {

            SendRequestAbility();
            isRequested = true;
        }
    }

    protected override void OnExecution(AbilityEvent aEvent)
    {
        
        unit.PlayCustomState("MirrorTrap");
    }

    public override int GetAbilityID()
    {
        return 11205;
    }

    void OnMirrorDeath(BaseUnit unt)
    {
        isActive=false;
    }
}

/*
 * Subscribes to its own race's unit-delete event and, when a unit dies close enough, asks for the
 * revive ability on that unit with the death position's x. Deaths of templates 5036 and 5035 only
 * lower deadCounter. Any other death also needs a passed chance roll, deadCounter at most 5, and a
 * battlefield x within the hero's distance to the center. Execution sets the "activate" trigger
 * and effect updates set "deactivate".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using taltalia.model;
using taltalia.abilities.events;

public class HeroReviveAbility : HeroPasiveAbility
{
	private int deadCounter;
	private Vector3 deadPosition = Vector3.zero;
	private List<SharedUnitTarget> targs = new List<SharedUnitTarget>();

    public HeroReviveAbility(): base() {}
    
    public override int GetAbilityID()
    {
        return 61;
    }

    public override void copyFrom(HeroAbility src, Hero hero)
    {
        base.copyFrom(src, hero);
        additionalXOffset = ((HeroReviveAbility)src).additionalXOffset;
    }

    protected override PasiveEffectInstantiationMode PasiveAbilityInitialization()
    {
        currentRace.OnUnitDelete += OnUnitDeath;
       return base.PasiveAbilityInitialization();
    }

    private void OnUnitDeath(int instanceID, int templateID, object additionalData)
	{
		
	if(templateID == 5036 || templateID == 5035)
		{
		deadCounter--;
		    return;
		}
		Vector3 position = (Vector3)additionalData;
		var x1 = unit.transform.position.x;
		var x2 = Game.instance.battleField.BattlefieldCenter.position.x;
		var distance = Mathf.Abs(x2 - unit.transform.position.x);

		var battlefieldPosition = Game.instance.battleField.GetPositionIntoBattlefield(position);
		var inRange = battlefieldPosition.x <= distance;

		// Random.Range with ints excludes 100, so a Chance of 30 lets 31 of the 100 possible rolls
		// pass.
		if (UnityEngine.Random.Range(0, 100) <= ability.Chance &&
			deadCounter <= 5 && inRange)
		{
			targs.Clear();
			targs.Add(new SharedUnitTarget(){ ID = instanceID});

			Debug.LogError(position.x);
			sendRequestHeroAbility(targs, false, (int)position.x);
		}
	}

	protected override void OnExecution(AbilityEvent aEvent)
	{
       abilityAnimator.SetTrigger("activate");
	}

    protected override void OnUpdateEffects()
    {
        abilityAnimator.SetTrigger("deactivate");
    }

}

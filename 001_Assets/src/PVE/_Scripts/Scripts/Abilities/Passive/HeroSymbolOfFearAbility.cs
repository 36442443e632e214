/*
 * Keeps the fear symbol effect, which carries a speed multiplier, on enemy units that come within
 * a radius around the hero. Once a second, on the unit's AI tick, it checks the opposing race's
 * created units. It requests a stop for holders of effect 41 now out of range and a start for
 * units in range without it. Execution adds the effect with the multiplier to each target found
 * and starts the animation. Deletions in the opposing race lead to updates that stop the animation
 * once no enemy holds the effect.
 */
using System.Collections.Generic;
using UnityEngine;
using taltalia.model;

public class HeroSymbolOfFearAbility : HeroPasiveAbility
{
	private float _distance;
	private float _timeToCheck;
    private float _speedMul;

	private List<SharedUnitTarget> _targetsAdd = new List<SharedUnitTarget>();
	private List<SharedUnitTarget> _targetsRemove = new List<SharedUnitTarget>();

    public HeroSymbolOfFearAbility(): base() {}
    
    public override int GetAbilityID()
    {
        return 41;
    }

    public override void copyFrom(HeroAbility src, Hero hero)
    {
        base.copyFrom(src, hero);
        additionalXOffset = ((HeroSymbolOfFearAbility)src).additionalXOffset;
    }

    protected override PasiveEffectInstantiationMode PasiveAbilityInitialization()
    {
        currentRace.against_race.OnUnitDelete += UpdateEffect;

        _distance = Mathf.Abs(Game.instance.battleField.BattlefieldCenter.position.x - unit.transform.position.x);
        // Read once at initialization, so every effect this ability adds uses the same multiplier.
        _speedMul = getCorrectedSpeedMul("Speed");

        unit.OnUnitAI += OnUnitAI;
        return base.PasiveAbilityInitialization();
    }

	void OnUnitAI()
	{
		_timeToCheck -= Time.deltaTime;
		if (_timeToCheck <= 0)
		{
			_timeToCheck = 1;
			checkUnits();
		}
	}

	protected override void OnExecution(taltalia.abilities.events.AbilityEvent a)
	{
		foreach (var target in a.Targets)
        {
			var unit = Game.instance.findUnitBuyInstanceId(target.ID) as DynamicUnit;  
			if (unit != null)
			{
				unit.AddEffect(new GenericHeroAbilityEffect(a.AbilityID, unit, _speedMul));
			}
		}
        abilityAnimator.SetTrigger("activate");
	}
   
    protected override void OnUpdateEffects()
    {
        if (!currentRace.against_race.findUnitByEffect(41))
            abilityAnimator.SetTrigger("deactivate");
    }

	void checkUnits()
	{
		detectTargets();

		if (_targetsRemove.Count > 0)
			sendRequestHeroAbilityStop(_targetsRemove);

		if (_targetsAdd.Count > 0)
			sendRequestHeroAbility(_targetsAdd);
	}

	void detectTargets()
	{
		var abilityID = GetAbilityID();
		float position = unit.transform.position.x;

		_targetsAdd.Clear();
		_targetsRemove.Clear();

		var units = unit.currentRace.against_race.created_units;
		for (int i = 0, count = units.Count; i < count; i++)
		{
			var un = units[i];
			var distance = Mathf.Abs(un.transform.position.x - position);
			// With a radius of 8, an enemy 8 away is in range and one 8.5 away is not.
			var inRange = distance <= _distance;
			var hasMyEffect = un.HasEffect(abilityID);
			if (hasMyEffect && !inRange)
			{
				_targetsRemove.Add(new SharedUnitTarget { ID = un.instanceId, Distance = (int)distance });
			}
			else if (!hasMyEffect && inRange)
			{
				_targetsAdd.Add(new SharedUnitTarget { ID = un.instanceId, Distance = (int)distance });
			}
		}
	}
}

/*
 * Abstract base for hero abilities. Initialization looks up this ability's entry in the hero's
 * profile, caches the hero's race and arranges for OnTerminateDisable to run when the hero dies.
 * Subclasses request the ability by queuing hero ability commands on the unit, either as normal
 * commands or as special attacks, and can stop it per target. UpdateEffect takes an instance ID,
 * template ID and extra data, and defers OnUpdateEffects to the end of the frame. copyFrom moves
 * settings from a template onto a newly added component.
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;
using UnityEngine;
using System.Collections;
using taltalia.enums;

public abstract class HeroAbility : BaseAbility {

    public float additionalXOffset;
    
    protected BaseAnimatorEventer bAnimHandler;
    protected Race currentRace;

    protected HeroAbilityProfile currentAbilityProfile;
    

    /// <summary>
    /// Left empty so the base end handling does not run for hero abilities.
    /// </summary>
    protected override void OnEndAbility(AbilityEvent aEvent) {
    }

    public void UpdateEffect(int instID, int tmpID, object addData) {
        StartCoroutine(UpdateEffectOnEndOfFrame());
    }

    IEnumerator UpdateEffectOnEndOfFrame() {
        yield return new WaitForEndOfFrame();
        OnUpdateEffects();			
    }

    protected virtual void OnUpdateEffects() {

    }

    protected override void OnInitialize() {
        base.OnInitialize();
        HeroProfile hp = (HeroProfile)unit.currentProfile;
        currentAbilityProfile = hp.getAbility(this.GetAbilityID());
        currentRace = unit.currentRace;
        unit.OnUnitDeath += OnHeroDeath;
    }

    private void OnHeroDeath(BaseUnit current) {
        OnTerminateDisable();
    }

    protected void sendRequestHeroAbility() {
        sendRequestHeroAbility(new List<SharedUnitTarget>());
    }

    /// <summary>
    /// asAttack selects the special attack queue instead of the normal command queue; SubID is
    /// passed through to the command.
    /// </summary>
    protected void sendRequestHeroAbility(List<SharedUnitTarget> targets, bool asAttack = false, int SubID = 0) {
        DynamicUnitCommandRequestHeroAbility cmd = new DynamicUnitCommandRequestHeroAbility(GetAbilityID(), targets, SubID);
        if (asAttack) {
            baseUnit.addSpecialAttackCommand(cmd);
        } else {
            baseUnit.addCommand(cmd);
        }
    }

    /// <summary>
    /// One stop command is queued per target, so an empty list queues nothing.
    /// </summary>
    protected void sendRequestHeroAbilityStop(List<SharedUnitTarget> targets) {
        int abID = GetAbilityID();
        for (int i = 0; i < targets.Count; i++) {
            baseUnit.addCommand(new DynamicUnitCommandRequestHeroAbilityStop(abID, targets[i]));
        }
    }

    public virtual void copyFrom(HeroAbility src, Hero hero) {
        this.abilityPrefab = src.abilityPrefab;
    }
}

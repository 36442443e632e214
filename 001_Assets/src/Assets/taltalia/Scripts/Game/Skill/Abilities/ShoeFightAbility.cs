/*
 * Boss ability: a request plays the entry animation and hides the health bar, and ending the
 * ability plays the exit animation and shows the bar again. OnInitialize turns off synchronization
 * and binds OnShoeFight to the ShoeSpecialAttack state. OnShoeFight damages the detected enemy by
 * the ability's AttackMult value on the animation's custom event and clears isAnimationPlay on its
 * end event.
 */
using UnityEngine;
using taltalia.network;
using taltalia;
using taltalia.model;
using Newtonsoft.Json;
using taltalia.abilities;
using taltalia.abilities.events;

/// <summary>
/// Сапожки – "Выстрел костылем".
/// </summary>
public class ShoeFightAbility : BossAbility
{
    bool isAnimationPlay = false;

    public ShoeFightAbility() : base()
    {

    }

    protected override void OnInitialize()
    {
        base.OnInitialize();
        
        isCanBeSynchronized = false;
        unit.SetCustomState("ShoeSpecialAttack", new UnitAnimatorEvent(OnShoeFight));
    }

    protected override void requestAbility()
    {
        unit.PlayCustomState("ShoeSpecialEnter");
        unit.healthAnchor.gameObject.SetActive(false);
    }

    private void OnDetectUnit(BaseUnit unt)
    {
        // The attack animation starts only while the ability is active and no attack is marked as
        // playing.
        if (isActive && !isAnimationPlay)
        {
            unit.PlayCustomState("ShoeSpecialAttack");
        }
    }

    private float OnUnitTakeHit()
    {
        return isActive ? 1f : 0f;
    }

    private void OnShoeFight(AnimatorEventType type)
    {
        if (type == AnimatorEventType.custom && unit.detectedEnemy)
        {
            unit.detectedEnemy.TakeDamage((int)ability.GetValue("AttackMult"));
        }

        if (type == AnimatorEventType.end)
        {
            isAnimationPlay = false;
        }
    }

    protected override void OnEndAbility(AbilityEvent aEvent)
    {
        base.OnEndAbility(aEvent);
        unit.PlayCustomState("ShoeSpecialExit");
        unit.healthAnchor.gameObject.SetActive(true);
    }

    public override int GetAbilityID()
    {
        return 0;
    }
}

/*
 * Boss ability that plays "Special2". On that animation's custom event it either destroys the
 * detected enemy or paralyzes it for the ability's "Duration" value. Enemies that already have a
 * paralyze effect are left alone.
 */
using UnityEngine;
using taltalia.abilities.events;
using System;

public class DeathParalizeAbility : BossAbility
{
    protected override void OnInitialize()
    {
        base.OnInitialize();
        unit.SetCustomState("Special2", OnParalizeUnit);
    }
    
	protected override void OnExecution(AbilityEvent aEvent)
	{
        unit.PlayCustomState("Special2");
	}

    private void OnParalizeUnit(AnimatorEventType type)
    {
        if (type == AnimatorEventType.custom)
        {
            DynamicUnit enemy = unit.detectedEnemy as DynamicUnit;
            if (enemy && !enemy.HasEffect(ConcreteBufType.Paralize))
            {
                // Integer roll 0 to 99 passes on 11 of 100 values.
                if (UnityEngine.Random.Range(0, 100) <= 10.0f)
                {
                    enemy.DestroyUnit();
                }
                else
                {
                    BaseUnitBufEffect effect = new ParalizeBuffEffect(
                       ability.GetValue("Duration"), enemy, null);
                    enemy.AddEffect(effect);
                    // Only the paralyze branch clears isActive, which starts the cooldown.
                    isActive = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns a fixed id of 0 instead of the base id.
    /// </summary>
    public override int GetAbilityID()
    {
        return 0;
    }
}

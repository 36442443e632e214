/*
 * Passive luck ability for a hero. ExecuteFieldAbility credits stolen chips to their owner by
 * adding Count to the blue, green or purple counter for that chip kind; Count 3 of Green raises
 * greenCount by 3, and other kinds change nothing. ExecuteFieldAbility and OnExecution both fire
 * the "activate" trigger. OnTerminateDisable, which runs on hero death, fires "end".
 */
using System.Collections.Generic;
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.enums;
using taltalia.model;
using taltalia.network.data;
using UnityEngine;
using System.Collections;

public class HeroLuckAbility : HeroPasiveAbility {

    public override int GetAbilityID() {
        return (int)ChipSkill.luck;
    }

    /// <summary>
    /// Yields a single frame, so the ability's tracked time ends right after it starts.
    /// </summary>
    protected override System.Collections.IEnumerator AbilityTimeTracer(AbilityEvent aEvent) {
        yield return null;
    }

    public override void copyFrom(HeroAbility src, Hero hero) {
        base.copyFrom(src, hero);
        // src must be a HeroLuckAbility for this cast to succeed.
        this.additionalXOffset = ((HeroLuckAbility)src).additionalXOffset;
    }

    public void ExecuteFieldAbility(StolenChipEffectData data) {
        var player = Game.instance.getPlayer(data.OwnerID);
        for (var i = 0; i < data.Count; i++) {
            switch (data.Type) {
                case ChipKind.Blue:
                    player.blueCount++;
                    break;
                case ChipKind.Green:
                    player.greenCount++;
                    break;
                case ChipKind.Purple:
                    player.purpleCount++;
                    break;
            }
        }
        abilityAnimator.SetTrigger("activate");
    }

    protected override void OnExecution(taltalia.abilities.events.AbilityEvent a) {
        abilityAnimator.SetTrigger("activate");
    }

    protected override void OnTerminateDisable() {
        abilityAnimator.SetTrigger("end");
    }
}

/*
 * Passive major ability for a hero. ExecuteFieldAbility credits stolen chips to their owner,
 * adding one per Count to the blue, green or purple counter and ignoring other kinds; it plays no
 * animation, and OnExecution does nothing. copyFrom also takes additionalXOffset, so the source
 * must be a HeroMajorAbility.
 */
using taltalia.abilities;
using taltalia.abilities.events;
using taltalia.model;
using taltalia.network.data;
using UnityEngine;
using taltalia.enums;

public class HeroMajorAbility : HeroPasiveAbility {

    public override int GetAbilityID() {
        return (int)ChipSkill.major;
    }

    public override void copyFrom(HeroAbility src, Hero hero) {
        base.copyFrom(src, hero);
        this.additionalXOffset = ((HeroMajorAbility)src).additionalXOffset;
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
    }

    protected override void OnExecution(AbilityEvent a) {
    }
}

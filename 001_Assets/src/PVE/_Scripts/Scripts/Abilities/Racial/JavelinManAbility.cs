/*
 * Swaps the active spear's sprite for a special skin while the Special animation plays. The skin
 * is loaded in OnInitialize. OnExecution stores the first active spear's current sprite in normal,
 * shows the special one, and starts the animation. When the animation ends, OnSpecialAnimation
 * puts the saved sprite back and returns the unit to running.
 */
using System;
using UnityEngine;
using taltalia.abilities.events;
using taltalia.model;

using customCollection;
using Random = UnityEngine.Random;
public class JavelinManAbility : UnitAbility
{
    [SerializeField] Transform WeaponsParent;
    Sprite special;
    Sprite normal;
    public JavelinManAbility() : base()
    {}

    protected override void OnInitialize()
    {
        base.OnInitialize();
        var profile = unit.currentProfile as BaseUnitProfile;
        

        // The special skin is looked up by the profile's icon id among EffectSkins.
        special = SpriteLoader.instance.getSprite(SpriteType.EffectSkins, profile.getIconId());

        unit.SetCustomState("Special", OnSpecialAnimation);
    }

     protected override void OnExecution(AbilityEvent aEvent)
    {
        // Only the first active child under WeaponsParent is changed. If none is active, execution
        // does nothing.
        for (int i = 0; i < WeaponsParent.childCount; i++)
        {
            if (WeaponsParent.GetChild(i).gameObject.activeSelf)// если копье активировано, плей анимашку
            {
                Transform   curr = WeaponsParent.GetChild(i);
                SpriteRenderer   spriteRend = curr.GetComponent<SpriteRenderer>();

                normal = spriteRend.sprite;
                spriteRend.sprite = special;

                unit.setState(UnitState.entrance);
                unit.PlayCustomState("Special");
                break;
            }
        }
    }
    /// <summary>
    /// Only the end event matters. The first active child at that moment gets the sprite saved in
    /// normal.
    /// </summary>
    public void OnSpecialAnimation(AnimatorEventType type)
    {
        if (type == AnimatorEventType.end)
        {
            for (int i = 0; i < WeaponsParent.childCount; i++)
            {
                if (WeaponsParent.GetChild(i).gameObject.activeSelf)// если копье активировано, плей анимашку
                {
                    Transform curr = WeaponsParent.GetChild(i);
                    SpriteRenderer spriteRend = curr.GetComponent<SpriteRenderer>();

                    spriteRend.sprite = normal;
                    break;
                }
            }
            unit.setState(UnitState.run);
        }
    }
}

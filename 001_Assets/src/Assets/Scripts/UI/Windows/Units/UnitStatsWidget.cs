/*
 * Fills the stat texts and ability icons from the unit. Bosses get one icon per ability, and plain
 * units get a single icon in the first slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnitStatsWidget : UnitInfoBaseWidget 
{
    [SerializeField]
    private Text Level;
    [SerializeField]
    private Text Attack;
    [SerializeField]
    private Text AttackSpeed;
    [SerializeField]
    private Text Hp;
    [SerializeField]
    private Text Armor;
    [SerializeField]
    private Image[] abilityImages;

    public override void UpdateView()
    {
        base.UpdateView();
        // The type match is exact, so a subclass of BossProfile or UnitProfile gets no icons. For
        // bosses, abilityImages needs at least as many slots as there are abilities.
        if (_unit.GetType().Equals(typeof(BossProfile)))
        {
            BossProfile b_unit = (BossProfile)_unit;
            BossInfo.BossAbility[] abilities = b_unit.Data.Abilities;
            for (int c = 0; c < abilities.Length; c++)
            {
                abilityImages[c].sprite = SpriteLoader.instance.getSprite(SpriteType.abilityIcon, abilities[c].Id);
            }
        }

        if (_unit.GetType().Equals(typeof(UnitProfile)))
        {
            UnitProfile unit = (UnitProfile)_unit;
            abilityImages[0].sprite = SpriteLoader.instance.getSprite(SpriteType.abilityIcon, unit._data.AbilityId);
        }

        if (Level != null)
        {
            // The Level label is optional. When it is present, a unit whose StatMaxLevel is 1 or
            // less gets an empty label.
            Level.text = _unit.StatMaxLevel > 1 ? _unit.Level.ToString() : string.Empty;
        }
        

        Attack.text = _unit.StatAttack.ToString();
        AttackSpeed.text = _unit.StatAttackSpeed.ToString();
        Hp.text = _unit.StatHP.ToString();
        Armor.text = _unit.StatArmor.ToString();
    }
}

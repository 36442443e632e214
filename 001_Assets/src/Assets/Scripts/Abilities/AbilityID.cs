/// <summary>
/// Names each ability by its UnitAbilityID value, so casting between the two enums keeps the
/// number.
/// </summary>
public enum AbilityID
{
    hypnoSleep = UnitAbilityID.HypnoAbility,
    narrow = UnitAbilityID.NarrowingAbility,
    openWound = UnitAbilityID.HardWound,
    poison = UnitAbilityID.SnakePoison,
    stunTurtle = UnitAbilityID.UnitStunAbility,
    transformation = UnitAbilityID.MagyDamageChangeAbility,
    wolfFright = UnitAbilityID.WolfFright,
    featherRunEffect = UnitAbilityID.TurtleChimeraInsanity,
}

public enum AbilityID
{
    hypnoSleep,
    narrow,
    openWound,
    poison,
    stunTurtle,
    transformation,
    wolfFright,
    featherRunEffect = 11303,
}

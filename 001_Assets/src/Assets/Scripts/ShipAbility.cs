public enum ShipAbility
{
    Body = 8050,
    Ballista,
    Eyepiece,
    Tail,
}

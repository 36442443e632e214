public enum ShipAbilityType
{
    Ship = 8050,
    Balista,
    Eyepiece,
    Tail,
}

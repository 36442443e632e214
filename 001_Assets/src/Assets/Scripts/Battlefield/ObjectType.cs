public enum ObjectType
{
    unit,
    buoy,
    cage,
    deatheffect,
    heroAbilityTemplate,
    tower,
}

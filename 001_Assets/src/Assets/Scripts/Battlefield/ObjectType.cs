/// <summary>
/// Kinds of battlefield object, from units and cages to the four ship parts.
/// </summary>
public enum ObjectType
{
    unit,
    buoy,
    cage,
    deatheffect,
    heroAbilityTemplate,
    tower,
    shipBody,
    shipBallista,
    shipEyepiece,
    shipTail,
}

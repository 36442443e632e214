/// <summary>
/// Entity.getRaceType gives Box for invulnerable entities and Monster for the rest.
/// </summary>
public enum EntityTypeRace
{
    Monster,
    Box,
}

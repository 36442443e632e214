/// <summary>
/// Kinds of battle field background, numbered explicitly from Arena 0 to Raids 3.
/// </summary>
public enum FieldKind
{
    Arena = 0,
    Map = 1,
    Sea = 2,
    Raids = 3,
}

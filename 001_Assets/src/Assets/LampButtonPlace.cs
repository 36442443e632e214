/// <summary>
/// Four places a lamp button can belong to; Awards is value 0.
/// </summary>
public enum LampButtonPlace
{
    Awards,
    Chest,
    SeaEnd,
    Warning,
}

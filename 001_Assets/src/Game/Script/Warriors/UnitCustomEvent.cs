/// <summary>
/// Custom unit events, five kinds in all, with setState as the default 0.
/// </summary>
public enum UnitCustomEvent
{
    setState,
    syncPosition,
    targetSync,
    tunnelTrigger,
    giveBeer,
}

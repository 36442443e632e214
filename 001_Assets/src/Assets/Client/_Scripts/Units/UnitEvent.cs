/// <summary>
/// A delegate with no arguments and no result, for unit notifications.
/// </summary>
public delegate void UnitEvent();

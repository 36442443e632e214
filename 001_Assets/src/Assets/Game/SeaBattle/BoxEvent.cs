/// <summary>
/// A delegate with no arguments and no result, for box notifications.
/// </summary>
public delegate void BoxEvent();

/// <summary>
/// A delegate with no arguments and no result, for time manager events.
/// </summary>
public delegate void TimeManagerEventHandler();

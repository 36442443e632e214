/// <summary>
/// A delegate with no arguments and no result, for lamp button events.
/// </summary>
public delegate void LampButtonEventHandler();

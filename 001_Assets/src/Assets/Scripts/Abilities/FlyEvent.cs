/// <summary>
/// A delegate with no arguments and no result, for flight notifications.
/// </summary>
public delegate void FlyEvent();

/// <summary>
/// A delegate with no arguments and no result, for scroll window navigation events.
/// </summary>
public delegate void ScrollWindowNavigationEventHandler();

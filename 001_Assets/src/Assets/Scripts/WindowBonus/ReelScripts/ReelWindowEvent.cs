/// <summary>
/// A delegate with no arguments and no result, for reel window events.
/// </summary>
public delegate void ReelWindowEvent();

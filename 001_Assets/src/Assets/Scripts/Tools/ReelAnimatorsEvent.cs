/// <summary>
/// A delegate with no arguments and no result, for reel animator events.
/// </summary>
public delegate void ReelAnimatorsEvent();

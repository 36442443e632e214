/// <summary>
/// A delegate with no arguments and no result, for warning animation events.
/// </summary>
public delegate void WarningAnimationEventHandler();

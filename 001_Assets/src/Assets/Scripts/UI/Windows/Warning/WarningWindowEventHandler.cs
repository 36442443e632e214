/// <summary>
/// A delegate with no arguments and no result, for warning window events.
/// </summary>
public delegate void WarningWindowEventHandler();

/// <summary>
/// A handler with no arguments that supplies a BaseUnit as its result.
/// </summary>
public delegate BaseUnit OverrideDetectionEvent();

/// <summary>
/// A delegate with no arguments and no result, for award collector events.
/// </summary>
public delegate void AwardCollectorEventHandler();

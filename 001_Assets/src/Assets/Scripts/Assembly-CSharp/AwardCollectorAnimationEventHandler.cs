/// <summary>
/// A delegate with no arguments and no result, for award collector animation events.
/// </summary>
public delegate void AwardCollectorAnimationEventHandler();

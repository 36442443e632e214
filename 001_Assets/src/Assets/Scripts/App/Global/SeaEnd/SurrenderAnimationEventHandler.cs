/// <summary>
/// A delegate with no arguments and no result, for surrender animation events.
/// </summary>
public delegate void SurrenderAnimationEventHandler();

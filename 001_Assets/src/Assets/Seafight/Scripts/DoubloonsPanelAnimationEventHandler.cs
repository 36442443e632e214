/// <summary>
/// A delegate with no arguments and no result, for doubloons panel animation events.
/// </summary>
public delegate void DoubloonsPanelAnimationEventHandler();

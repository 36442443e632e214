/// <summary>
/// A delegate with no arguments and no result, for pause fade events.
/// </summary>
public delegate void PauseFadeEventHandler();

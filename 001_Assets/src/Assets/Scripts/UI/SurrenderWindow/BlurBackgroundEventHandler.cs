/// <summary>
/// A delegate with no arguments and no result, for blur background events.
/// </summary>
public delegate void BlurBackgroundEventHandler();

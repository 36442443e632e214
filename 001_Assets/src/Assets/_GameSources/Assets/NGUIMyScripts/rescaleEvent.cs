/// <summary>
/// A delegate with no arguments and no result, raised on rescale.
/// </summary>
public delegate void rescaleEvent();

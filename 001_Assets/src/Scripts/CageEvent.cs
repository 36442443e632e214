/// <summary>
/// A delegate with no arguments and no result, for cage events.
/// </summary>
public delegate void CageEvent();

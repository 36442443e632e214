/// <summary>
/// A handler that receives a RaceKind and returns nothing.
/// </summary>
public delegate void TavernProfileAction(RaceKind kind);

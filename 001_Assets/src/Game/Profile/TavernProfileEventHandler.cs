/// <summary>
/// A handler that receives the TavernProfile the event concerns.
/// </summary>
public delegate void TavernProfileEventHandler(TavernProfile tavern);

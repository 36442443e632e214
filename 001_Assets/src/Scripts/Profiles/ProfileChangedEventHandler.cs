/// <summary>
/// A handler that receives the GameLogicProfile that changed.
/// </summary>
public delegate void ProfileChangedEventHandler(GameLogicProfile profile);

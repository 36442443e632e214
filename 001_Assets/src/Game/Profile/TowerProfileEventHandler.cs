/// <summary>
/// A handler that receives the TowerProfile the event concerns.
/// </summary>
public delegate void TowerProfileEventHandler(TowerProfile tower);

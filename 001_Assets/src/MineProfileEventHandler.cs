/// <summary>
/// A handler that receives the MineProfile the event concerns.
/// </summary>
public delegate void MineProfileEventHandler(MineProfile mine);

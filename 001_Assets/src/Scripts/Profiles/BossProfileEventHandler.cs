/// <summary>
/// A handler that receives the BossProfile the event concerns.
/// </summary>
public delegate void BossProfileEventHandler(BossProfile boss);

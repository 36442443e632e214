/// <summary>
/// A handler that receives the Lightning the event concerns.
/// </summary>
public delegate void LightningEventHandler(Lightning lightning);

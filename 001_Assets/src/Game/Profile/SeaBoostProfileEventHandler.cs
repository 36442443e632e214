/// <summary>
/// A handler that receives the SeaBoostProfile the event concerns.
/// </summary>
public delegate void SeaBoostProfileEventHandler(SeaBoostProfile boost);

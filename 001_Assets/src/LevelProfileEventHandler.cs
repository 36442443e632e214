/// <summary>
/// A handler that receives the LevelProfile the event concerns.
/// </summary>
public delegate void LevelProfileEventHandler(LevelProfile level);

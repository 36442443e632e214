/// <summary>
/// A handler that receives the WindowRoll the event concerns.
/// </summary>
public delegate void WindowRollEventHandler(WindowRoll roll);

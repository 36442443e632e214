/// <summary>
/// A handler that receives the Arrow that raised the event.
/// </summary>
public delegate void ArrowEventHandler(Arrow arrow);

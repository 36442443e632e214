/// <summary>
/// A delegate with no arguments and no result, for the turtle feather run event.
/// </summary>
public delegate void TurtleFeatherRunEvent();

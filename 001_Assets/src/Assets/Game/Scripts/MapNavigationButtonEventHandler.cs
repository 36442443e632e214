/// <summary>
/// A handler that receives the integer id of a map navigation button.
/// </summary>
public delegate void MapNavigationButtonEventHandler(int id);

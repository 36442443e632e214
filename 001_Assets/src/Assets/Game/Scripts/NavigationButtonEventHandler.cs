/// <summary>
/// A handler that receives the NavigationButton raising the event and returns nothing.
/// </summary>
public delegate void NavigationButtonEventHandler(NavigationButton button);

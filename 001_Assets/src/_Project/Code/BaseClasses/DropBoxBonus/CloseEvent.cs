/// <summary>
/// Callback type that takes no arguments and returns nothing; any parameterless void method fits
/// it.
/// </summary>
public delegate void CloseEvent();

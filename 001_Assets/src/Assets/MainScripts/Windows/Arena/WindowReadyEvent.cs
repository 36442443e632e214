/// <summary>
/// A delegate with no arguments or result, raised when a window is ready.
/// </summary>
public delegate void WindowReadyEvent();

/// <summary>
/// A delegate with no arguments and no result, for OK/Cancel dialog events.
/// </summary>
public delegate void OkCancelDialogEventHandler();

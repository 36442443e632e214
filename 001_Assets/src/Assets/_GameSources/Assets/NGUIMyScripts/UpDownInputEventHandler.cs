/// <summary>
/// A handler that receives the UpDownInput that raised the event.
/// </summary>
public delegate void UpDownInputEventHandler(UpDownInput input);

/// <summary>
/// Signature of ForgeForgingItem.OnSelect: the handler receives the scroll item that was clicked.
/// </summary>
public delegate void ForgeForgingItemEventHandler(ForgeForgingItem item);

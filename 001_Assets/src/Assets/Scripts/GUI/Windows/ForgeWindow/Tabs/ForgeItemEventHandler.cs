/// <summary>
/// A handler that receives the ForgeItem the event concerns and returns nothing.
/// </summary>
public delegate void ForgeItemEventHandler(ForgeItem item);

/// <summary>
/// A handler that receives the ItemProfile the event concerns.
/// </summary>
public delegate void ItemProfileEventHandler(ItemProfile item);

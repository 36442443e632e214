/// <summary>
/// A handler that receives the MapsListItem the event concerns and returns nothing.
/// </summary>
public delegate void MapsListItemEventHandler(MapsListItem item);

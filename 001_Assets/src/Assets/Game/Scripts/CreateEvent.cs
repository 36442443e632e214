/// <summary>
/// A handler that receives the newly created DynamicUnit and returns nothing.
/// </summary>
public delegate void CreateEvent(DynamicUnit unit);

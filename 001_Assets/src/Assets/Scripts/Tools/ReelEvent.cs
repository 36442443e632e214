/// <summary>
/// A handler that receives untyped data as an object and returns nothing.
/// </summary>
public delegate void ReelEvent(object data);

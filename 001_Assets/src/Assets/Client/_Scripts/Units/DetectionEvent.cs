/// <summary>
/// A handler that receives the BaseUnit that was detected and returns nothing.
/// </summary>
public delegate void DetectionEvent(BaseUnit detected);

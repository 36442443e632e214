/// <summary>
/// A generic handler that receives a target of any type T and returns nothing.
/// </summary>
public delegate void TargetEvent<T>(T target);

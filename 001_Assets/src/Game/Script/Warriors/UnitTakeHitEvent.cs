/// <summary>
/// A handler with no arguments that returns a float when a hit is taken.
/// </summary>
public delegate float UnitTakeHitEvent();

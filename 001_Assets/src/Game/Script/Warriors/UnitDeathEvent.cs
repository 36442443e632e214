/// <summary>
/// A handler that receives the BaseUnit that died and returns nothing.
/// </summary>
public delegate void UnitDeathEvent(BaseUnit unit);

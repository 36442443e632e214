/// <summary>
/// A handler that receives the UnitWidget an action applies to.
/// </summary>
public delegate void OnActionToUnit(UnitWidget widget);

/// <summary>
/// A handler told a unit's health before and after the damage.
/// </summary>
public delegate void UnitDamageEvent(float healthBefore, float healthAfter);

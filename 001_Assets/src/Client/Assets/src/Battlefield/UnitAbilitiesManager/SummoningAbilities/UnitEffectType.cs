/// <summary>
/// Unit effect types; HeavyHit is the only member, with value 0.
/// </summary>
public enum UnitEffectType
{
    HeavyHit,
}

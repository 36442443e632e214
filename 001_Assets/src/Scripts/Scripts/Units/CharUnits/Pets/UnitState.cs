/// <summary>
/// Eleven unit states, with idle as the default value 0.
/// </summary>
public enum UnitState
{
    idle,
    run,
    attack,
    death,
    stun,
    entrance,
    gotoBase,
    stayOnBase,
    idleWithoutRun,
    terminated,
    normal,
}

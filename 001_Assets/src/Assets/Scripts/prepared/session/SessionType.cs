/// <summary>
/// Session kinds; none is the default 0, followed by local, remote and arena simulation.
/// </summary>
public enum SessionType
{
    none,
    local,
    remote,
    localArenaSimulation,
}

/// <summary>
/// Adventure states; Locked is explicitly 0, and the others follow as 1 to 3.
/// </summary>
public enum AdventureState
{
    Locked = 0,
    Unlocked,
    Completed,
    Captured,
}

/// <summary>
/// Social window tabs: GIFTS is 0, and INVITES is 1.
/// </summary>
public enum NAVIGATION_TAB
{
    GIFTS = 0,
    INVITES = 1,
}

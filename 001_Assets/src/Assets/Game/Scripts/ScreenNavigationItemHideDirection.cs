/// <summary>
/// The four sides a screen navigation item can hide toward; Up is 0.
/// </summary>
public enum ScreenNavigationItemHideDirection
{
    Up,
    Down,
    Left,
    Right,
}

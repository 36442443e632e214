/// <summary>
/// Swipe direction as a sign, left -1 and right +1; the default 0 is neither.
/// </summary>
public enum swipeDirection
{
    left = -1,
    right = 1,
}

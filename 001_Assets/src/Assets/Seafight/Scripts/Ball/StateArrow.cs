/// <summary>
/// Arrow states; Running is the default 0, followed by Stoped and Attacking.
/// </summary>
public enum StateArrow
{
    Running,
    Stoped,
    Attacking,
}

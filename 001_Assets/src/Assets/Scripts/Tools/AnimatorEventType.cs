/// <summary>
/// Animator event kinds; Entity.OnAttack deals its blow only on end.
/// </summary>
public enum AnimatorEventType
{
    start = 0,
    update,
    end,
    custom,
}

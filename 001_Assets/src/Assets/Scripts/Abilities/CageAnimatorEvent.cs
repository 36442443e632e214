/// <summary>
/// A handler that receives the AnimatorEventType of a cage animator event.
/// </summary>
public delegate void CageAnimatorEvent(AnimatorEventType type);

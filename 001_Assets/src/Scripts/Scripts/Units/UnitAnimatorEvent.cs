/// <summary>
/// A handler that receives the AnimatorEventType of a unit animator event.
/// </summary>
public delegate void UnitAnimatorEvent(AnimatorEventType type);

public enum AnimatorEventType { start = 0, update, end, custom }

public delegate void UnitAnimatorEvent(AnimatorEventType type);

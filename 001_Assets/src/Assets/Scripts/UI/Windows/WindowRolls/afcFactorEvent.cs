/// <summary>
/// Type of AnimatorFactorController.OnFreeFactorChange: it receives the pull factor, from 0 to 1.
/// </summary>
public delegate void afcFactorEvent(float factor);

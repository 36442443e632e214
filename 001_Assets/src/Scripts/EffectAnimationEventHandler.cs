/// <summary>
/// A handler that receives the EffectAnimation the event concerns.
/// </summary>
public delegate void EffectAnimationEventHandler(EffectAnimation anim);

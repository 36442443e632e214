/// <summary>
/// HOFunctorMgr's delayed call: it returns the next delay, and zero or less stops it.
/// </summary>
public delegate float Func(object arg);

/// <summary>
/// Kinds of transformation; none is member 0, the enum's default value.
/// </summary>
public enum TransformationKind
{
    none,
    chese,
    mouse,
    Acheese,
    Amouse,
}

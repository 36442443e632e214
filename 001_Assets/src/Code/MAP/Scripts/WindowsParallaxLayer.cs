/// <summary>
/// Parallax layers; Undefined is 0, the default, and Layer1 is 1.
/// </summary>
public enum WindowsParallaxLayer
{
    Undefined = 0,
    Layer1,
}

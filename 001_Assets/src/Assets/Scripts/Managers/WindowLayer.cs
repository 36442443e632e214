/// <summary>
/// UI layers numbered 0 to 3; App makes one uiRoot child per layer name.
/// </summary>
public enum WindowLayer
{
    Root = 0,
    Interface = 1,
    PopUp = 2,
    Top = 3,
}

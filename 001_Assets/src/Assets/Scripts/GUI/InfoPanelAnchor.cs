/// <summary>
/// Where an info panel is anchored; Center is the default value 0.
/// </summary>
public enum InfoPanelAnchor
{
    Center,
    Bottom,
    RightBottom,
    AnyCorner,
}

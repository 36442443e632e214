/// <summary>
/// Screen conversion modes; canvasReference is the only member, with value 0.
/// </summary>
public enum ScreenConvertionType
{
    canvasReference,
}

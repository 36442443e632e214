/// <summary>
/// Declares no members, so it behaves exactly like ScrollWindowContentWithArrows under its own
/// component type.
/// </summary>
public class ChestsList : ScrollWindowContentWithArrows
{
}

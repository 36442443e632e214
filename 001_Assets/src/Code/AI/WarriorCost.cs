// chips of each colour that calling a warrior takes
public class WarriorCost
{
	/// <summary>
	/// A new instance costs zero of each colour until set.
	/// </summary>
	public int blue;
	public int green;
	public int purple;
}

/// <summary>
/// A friend's user id, paired with a sea distance stored as an int.
/// </summary>
public class FriendSeaRecord
{
	public long userId;
	public int distance;
}

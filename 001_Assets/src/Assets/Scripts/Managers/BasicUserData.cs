/// <summary>
/// A user seen through three strings: id, name and picture URL.
/// </summary>
public interface BasicUserData
{
	string getId();
	string getName();
	string getPictureUrl();
}

/// <summary>
/// A source of users, returned all at once as a BasicUserData array.
/// </summary>
public interface BasicUserCollection
{
	BasicUserData[] getUsers();
}

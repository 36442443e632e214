public interface BasicUserData
{
	string getId();
	string getName();
	string getPictureUrl();
}

public interface BasicUserCollection
{
	BasicUserData[] getUsers();
}

/// <summary>
/// Holds one friend's id and name, fixed at construction, plus install, score, picture and
/// invite-sent values that stay settable through plain properties with no validation.
/// </summary>
public class FriendProfile
{
	public readonly string ID;
	public readonly string Name;
	private bool	gameInstalled;
	private int		score;
	private string	picture;
	private bool	inviteSent;

	public FriendProfile(string ID, string Name)
	{
		this.ID = ID;
		this.Name = Name;
	}

	public bool GameInstalled
	{
		get { return gameInstalled; }
		set { gameInstalled = value; }
	}

	public int Score
	{
		get { return score; }
		set { score = value; }
	}

	public string Picture
	{
		get { return picture; }
		set { picture = value; }
	}

	public bool InviteSent
	{
		get { return inviteSent; }
		set { inviteSent = value; }
	}
}

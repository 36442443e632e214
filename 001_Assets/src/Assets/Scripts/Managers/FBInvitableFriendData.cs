/*
 * One invitable friend mapped from JSON; getPictureUrl needs picture and picture.data to be set.
 */
using UnityEngine;

public class FBInvitableFriendData : BasicUserData
{
	public string id;
	public string name;
	public FBPicture picture;

	public string getId()
	{
		return id;
	}

	public string getName()
	{
		return name;
	}

	public string getPictureUrl()
	{
		return picture.data.url;
	}
}

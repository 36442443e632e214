/*
 * JSON shape of the invitable-friends response; getUsers copies data into a new array.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBInvitableFriendList : BasicUserCollection
{
	public FBPagingData paging;
	public List<FBInvitableFriendData> data = new List<FBInvitableFriendData>();

	public BasicUserData[] getUsers()
	{
		return data.ToArray();
	}
}

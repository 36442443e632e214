/*
 * JSON shape of the friends response; getUsers returns a new array copied from data.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBFriendList : BasicUserCollection
{
	public FBPagingData paging;
	public FBSummaryData summary;
	public List<FBFriendData> data = new List<FBFriendData>();

	public BasicUserData[] getUsers()
	{
		return data.ToArray();
	}
}

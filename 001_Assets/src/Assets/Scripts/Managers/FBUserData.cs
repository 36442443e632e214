/*
 * Profile fields filled from Graph JSON by matching field names. getPictureUrl needs picture and
 * picture.data to be present.
 */
using UnityEngine;

public class FBUserData : BasicUserData
{
	public string id;
	public string name;
	public string first_name;
	public string last_name;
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

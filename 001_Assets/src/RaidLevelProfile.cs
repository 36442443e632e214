/*
 * Level profile whose basedata and data both return the single raid info.
 */
using UnityEngine;

public class RaidLevelProfile : LevelProfile
{
	private RaidLevelInfo raidData;

	public RaidLevelProfile(RaidLevelInfo raidInfo)
	{
		raidData = raidInfo;
	}

	public override LevelInfo basedata { get {return raidData;}}

	public RaidLevelInfo data{ get {return raidData;}}
}

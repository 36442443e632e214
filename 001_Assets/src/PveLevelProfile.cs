/*
 * Level profile backed by two infos: basedata switches to the zombie info while the state is
 * Captured, and CanBeCaptured reports whether that info exists.
 */
using UnityEngine;

public class PveLevelProfile : LevelProfile
{
	private PvELevelInfo normalData;
	private ZombieLevelInfo zombieData;

	public PveLevelProfile(PvELevelInfo normalInfo, ZombieLevelInfo zombieInfo)
	{
		normalData = normalInfo;
		zombieData = zombieInfo;
	}

	public override LevelInfo basedata { get {
            if (state == AdventureState.Captured) return zombieData;
            else return normalData; 
        } 
	}

	public PvELevelInfo data { get {return normalData;}}

	public bool CanBeCaptured { get {return !(zombieData == null); } }

}

/*
 * Marks this race as the player's, with units untouchable only in developer god mode and heroes
 * looked up by id in Profile.instance.
 */
using UnityEngine;

public class PlayerRace : Race
{
	public override bool IsUnitsUntouchable
	{
		get
		{
			return DeveloperWindow.isGodPlayerMode;
		}
	}

	public override bool isPlayer
	{
		get
		{
			return true;
		}
	}

	public override HeroProfile getHeroProfile(int id)
	{
		return Profile.instance.GetHeroById(id);
	}
}

/*
 * Sets up a new player's profile. It resets the tutorial chapter, gives a random common hero, adds
 * the starting resources, and then saves resources, sea, units and heroes through profile.saver.
 * The hero and resources are filled before any save call, so the saves write the new data.
 */
using System;
using UnityEngine;
using taltalia;

public static class InitialResourcesMaker 
{
	public static void makeResources(Profile profile)
	{
		Debug.Log("DEFAULT RESOURCES CREATED");
		PlayerPrefs.SetInt(Tutorial.CHAPTER_KEY, 0); // a new player starts in the tutorial
		createHero(profile);
		fillResources(profile);
		profile.saver.SaveResources();
		profile.saver.SaveSea();
		profile.saver.SaveUnits();
		profile.saver.SaveHeroes();
	}

	private static void fillResources(Profile profile)
	{
		// Experience, town level and rating get fixed start values before the start-resource table
		// is applied.
		profile.resources.Add(ResourceKind.Experience, 0);
		profile.resources.Add(ResourceKind.TownLevel,  1);
		profile.resources.Add(ResourceKind.Rating,     0);

		for(int i=0; i<Info.startResources.Length; i++)
		{
			StartResInfo info = Info.startResources[i];
			// Each row goes to the first kind it matches, checked as resource, then sea booster,
			// then unit. An id that matches none of them is skipped.
			if(ResourceChecker.isValidResource(info.resourceId))
			{
				profile.resources.Add((ResourceKind)info.resourceId, info.count);
			} else
			if(ResourceChecker.isSeaBooster(info.resourceId))
			{
				SeaBoostProfile seaBoost = Profile.instance.GetSeaBoostById(info.resourceId);
				seaBoost.count = info.count;
			} else
			if(ResourceChecker.isUnit(info.resourceId))
			{
				UnitProfile unit = profile.GetUnitById(info.resourceId);
				unit.count = info.count;
				// Starting units are also marked as selected.
				unit.selected = true;
			}
		}
	}

	private static void createHero (Profile profile)
	{
		// Only heroes with rarity 1 are eligible; if none exist, the player starts with no hero.
		// The int Random.Range excludes its upper bound, so any index from 0 to Length-1 can be
		// drawn.
		HeroInfo[] commonHeroes = Array.FindAll(Info.heroes, x => x.rarity == 1);
		if(commonHeroes.Length > 0)
		{
			HeroInfo hero = commonHeroes[UnityEngine.Random.Range(0, commonHeroes.Length)];
			HeroProfile heroProfile = profile.AddHero(hero);
			heroProfile.selected = true;
		}
	}
}

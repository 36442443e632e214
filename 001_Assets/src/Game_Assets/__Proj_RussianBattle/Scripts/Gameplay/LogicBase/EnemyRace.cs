/*
 * Enemy race: untouchable under the god-enemy developer flag; every id yields the area opponents'
 * hero.
 */
using UnityEngine;

public class EnemyRace : Race
{
	public override bool IsUnitsUntouchable {
		get {
			return DeveloperWindow.isGodEnemyMode;
		}
	}

	public override HeroProfile getHeroProfile (int id)
    {
        return Profile.instance.getAreaOpponentsHero();
	}
}

/*
 * Builds the location names that SoundManager.setLocation matches by prefix to choose music:
 * map{id}, battleArena{n}, battleBoss{id}, battle{race as int}, and a few fixed names.
 */
using UnityEngine;

public static class Locations {
	public const string mainMenu = "mainMenu";
	public const string town = "town";
	public const string shipyard = "shipyard";
	public const string battleArena = "battleArena";
	public const string battleShip = "battleShip";

	public const string mapPrefix = "map";
	public const string battlePrefix = "battle";
	public const string battleBossPrefix = "battleBoss";


	public static string getLocationForMap(int mapId) {
		return Locations.mapPrefix + mapId;
	}

	public static string getLocationForGame(Game game) {
		if(game.gameMode == GameMode.ShipGame) {
			return Locations.battleShip;
		}

		switch(Profile.instance.GameType) {
			case BattlefieldType.Arena:
				// arenaIndex is zero-based, so index 0 yields battleArena1.
				return Locations.battleArena + (Profile.instance.arenaIndex + 1);

			case BattlefieldType.Pve:
			case BattlefieldType.Raid:
			case BattlefieldType.Zombie:
				// A boss level wins over the race fallback; findBoss returns -1 when the current
				// location isn't a boss one.
				int bossId = findBoss(game);
				if(bossId >= 0) {
					return Locations.battleBossPrefix + bossId;
				} else {
					BaseUnitProfile[] enemyUnits = Profile.instance.enemyUnits();
					// Warriors is used when the profile has no enemy units; otherwise the first
					// unit's race picks the name, e.g. a race whose enum value is 2 gives battle2.
					RaceKind enemyRace = RaceKind.Warriors;
					if(enemyUnits != null && enemyUnits.Length > 0) {
						enemyRace = enemyUnits[0].Race;
					}

					return getLocationForEnemy(enemyRace);
				}

			default:
				return getLocationForEnemy(RaceKind.Warriors);
		}
	}

	private static int findBoss(Game game) {
		if(Profile.instance.isBossCurrentLocation) {
			PvELevelInfo info = Info.GetLevelData(Profile.instance.CurrentLevelId);
			return info.bossId;
		}

		return -1;
	}

	private static string getLocationForEnemy(RaceKind type) {
		return Locations.battlePrefix + (int)type;
	}
}

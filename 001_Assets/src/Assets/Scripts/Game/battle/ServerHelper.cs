/*
 * Turns an opponent's server-side army and guard into profile data for the local game, and offers
 * lookups on a two-player await payload.
 */
using System.Collections.Generic;

using UnityEngine;

using taltalia.model;
using taltalia.network.data;
using taltalia.enums;
using core.model.fakes;

public static class ServerHelper {
    /// <summary>
    /// One profile per Units entry in enumeration order, using the boss template for boss ids and
    /// the unit template otherwise. Count and level come from the server data. Null Units logs an
    /// error and stores an empty array.
    /// </summary>
    public static void selectOponentUnits(SharedArmy remotePlayer) {
        if (remotePlayer.Units != null) {
            int unitCnt = remotePlayer.Units.Count;
            BaseUnitProfile[] selectedOpponentUnits = new BaseUnitProfile[unitCnt];
            int idx = 0;
            foreach (KeyValuePair<int, SharedServerUnit> pair in remotePlayer.Units) {
                SharedServerUnit opponentUnitInfo = pair.Value;
                BaseUnitProfile selectedUnit = UnitType.isBoss(opponentUnitInfo.ID) ? Profile.instance.GetBossById(opponentUnitInfo.ID).clone() : (BaseUnitProfile) Profile.instance.GetUnitById(opponentUnitInfo.ID).clone();

                selectedOpponentUnits[idx] = selectedUnit;
                selectedOpponentUnits[idx].count = opponentUnitInfo.Count;
                selectedOpponentUnits[idx].Level = opponentUnitInfo.UpgradeLevel;

                ++idx;
            }

            Profile.instance.setAreaOpponentsUnits(selectedOpponentUnits);
        }
        else {
            Debug.LogError("no units for player: " + remotePlayer.OwnerID);
            Profile.instance.setAreaOpponentsUnits(new BaseUnitProfile[] { });
        }
    }

    /// <summary>
    /// Only a hero guard yields a profile, configured with the given level, abilities and worn
    /// items; any other guard stores null.
    /// </summary>
    public static void selectOponentGuard(SharedArenaUnit guard, SharedHero heroConfiguration) {
        HeroProfile guardForOpponent = null;
        if (UnitType.isHero(guard.TemplateID)) {
            guardForOpponent = EnemyHeroManipulator.createHero(guard.TemplateID);
            guardForOpponent.Level = heroConfiguration.UpgradeLevel;
            EnemyHeroManipulator.configureAbilities(guardForOpponent, heroConfiguration.AbilityUps);
            EnemyHeroManipulator.configureItems(guardForOpponent, heroConfiguration.WearedItems);
        }

        Profile.instance.setAreaOpponentsHero(guardForOpponent);
    }

    public static SharedArmy getPlayerForId(GameAwaitData data, long id) {
        // Player2 is returned whenever Player1's owner differs, even if neither matches.
        return (data.Player1.OwnerID == id) ? data.Player1 : data.Player2;
    }

    /// <summary>
    /// The bot is recognised only by this fixed owner id.
    /// </summary>
    public static bool isBot(SharedArmy army) {
        return army.OwnerID == 1234567890L;
    }
}

/*
 * Fills a bot for the current single-player level. The level's boss, if any, becomes the hero, the
 * units come from the profile's enemy list, and the tower level is the level's gate level.
 */
using taltalia.network.data;

using core.model.fakes;

public class BotArmyGeneratorLocalGame : BotArmyGenerator {
    public BotArmyGeneratorLocalGame() { }

    public void createArmy(RequestJoinArena dataToFill, RequestJoinArena playersArmy) {
        BossProfile curBoss = Profile.instance.GetBossByLevelId(Profile.instance.CurrentLevelId);
        if (curBoss != null) {
            dataToFill.SelectedHero = BossDataAccess.createHeroDataForBoss(curBoss);
        }

        dataToFill.SelectedUnits = UnitsDataAccess.createUnitsData(Profile.instance.enemyUnits());
        dataToFill.TowerUpgrade = getBotTowerLevel();
    }

    private static int getBotTowerLevel() {
        LevelInfo li = Profile.instance.currentLevel.basedata;
        return li.gateLevel;
    }
}

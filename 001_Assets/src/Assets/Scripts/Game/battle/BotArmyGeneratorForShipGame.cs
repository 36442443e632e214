/*
 * Ship game bot: only sets tower level 1, leaving units and hero untouched.
 */
using taltalia.network.data;

using core.model.fakes;

public class BotArmyGeneratorForShipGame : BotArmyGenerator {
    public BotArmyGeneratorForShipGame() { }

    public void createArmy(RequestJoinArena dataToFill, RequestJoinArena playersArmy) {
        dataToFill.TowerUpgrade = 1;
    }
}

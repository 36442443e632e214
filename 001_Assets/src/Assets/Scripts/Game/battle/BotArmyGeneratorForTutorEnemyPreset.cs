/*
 * Fills a tutorial opponent from a fixed preset. The tower level is the preset's level. Each
 * preset unit is copied, with its power computed at the preset upgrade level. A preset id that is
 * not a tower only logs an error, and the level is still applied.
 */
using taltalia.network.data;
using core.model.fakes;

using UnityEngine;

public class BotArmyGeneratorForTutorEnemyPreset : BotArmyGenerator {
    private TutorialEnemyInfo _enemiesPreset;

    public BotArmyGeneratorForTutorEnemyPreset(TutorialEnemyInfo enemiesPreset) {
        _enemiesPreset = enemiesPreset;
    }

    public void createArmy(RequestJoinArena dataToFill, RequestJoinArena playersArmy) {
        makeGuardData(dataToFill);
        makeUnitsData(dataToFill);
    }

    private void makeUnitsData(RequestJoinArena dataToFill) {
        dataToFill.SelectedUnits = new System.Collections.Generic.List<taltalia.model.SharedClientUnit>();
        for (int i = 0, cnt = _enemiesPreset.units.Count; i < cnt; ++i) {
            taltalia.model.SharedClientUnit pair = _enemiesPreset.units[i];
            // Power comes from a clone set to the preset level, truncated to a whole number.
            UnitProfile unit = Profile.instance.GetUnitById(pair.ID).clone();
            unit.Level = pair.UpgradeLevel;
            dataToFill.SelectedUnits.Add(new taltalia.model.SharedClientUnit() { ID = pair.ID, UpgradeLevel = pair.UpgradeLevel, Count = pair.Count, Power = (long)unit.TotalPower });
        }
    }

    private void makeGuardData(RequestJoinArena dataToFill) {
        if (!UnitType.isTower(_enemiesPreset.id)) {
            Debug.LogError("only tower is supported");
        }

        dataToFill.TowerUpgrade = _enemiesPreset.level;
    }
}

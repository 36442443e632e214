/*
 * Builds a simulated arena opponent from the player's join request. Each regular unit is swapped
 * for a different unit whose per-unit power is near the player's, and the hero for another hero
 * pushed into a power window through items and level. Both targets are multiplied by a scale that
 * is rolled once per generator. The constructor rolls that scale and builds the unit power and
 * hero item tables that createArmy later reads. Units are chosen before the hero, and the
 * exclusion list grows along the way.
 */
using taltalia.model;
using taltalia.network.data;
using core.model.fakes;

using System;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

public class BotArmyGeneratorArenaSimulation : BotArmyGenerator {
    /// <summary>
    /// Power of every profile unit at every upgrade level above 0.1, sorted ascending; built once
    /// and filtered by findEnemyForUnit.
    /// </summary>
    private List<UnitPowerRecord> _unitPowers = new List<UnitPowerRecord>(2048);
    /// <summary>
    /// Nine item arrays, one per hero kind and item kind pair, indexed by getIndexForItem.
    /// </summary>
    private ItemInfo[][] _itemsForHeroes;
    /// <summary>
    /// Multiplier applied to every target power for this generator's whole lifetime.
    /// </summary>
    private float _powerScale;

    public BotArmyGeneratorArenaSimulation() {
        _powerScale = detectPowerScale();
        Debug.LogFormat("POWER SCALE: {0}", _powerScale);
        precalculateUnitPowers();
        splitAllHeroItems();
    }

    /// <summary>
    /// Weighted roll where chances act as percentages: the first entry whose running sum exceeds
    /// the roll wins. With chances 50, 30, 20 a roll of 65 passes 50 and stops at 80, picking the
    /// second entry. If the chances sum below the roll, the last entry is used.
    /// </summary>
    private float detectPowerScale() {
        float chance = UnityEngine.Random.Range(0f, 100f);
        float accumalated = 0f;
        for (int i = 0; i < Info.botPowers.Length; ++i) {
            accumalated += Info.botPowers[i].chance;
            if (chance < accumalated) {
                return Info.botPowers[i].power;
            }
        }

        return Info.botPowers[Info.botPowers.Length - 1].power;
    }

    /// <summary>
    /// playerUnitIds starts as the player's unit ids plus hero id. Unit selection appends each
    /// chosen bot unit id to it, so the hero search afterwards sees those ids too. A null player
    /// hero yields a null bot hero.
    /// </summary>
    public void createArmy(RequestJoinArena dataToFill, RequestJoinArena playersArmy) {
        List<int> playerUnitIds = getArmyUnitIds(playersArmy);
        
        dataToFill.SelectedUnits = detectEnemyUnitsParameters(playerUnitIds, playersArmy.SelectedUnits);
        dataToFill.SelectedHero = detectEnemyHeroParameters(playerUnitIds, playersArmy.SelectedHero);

        fillPlayerStats(dataToFill);
    }

    private void fillPlayerStats(RequestJoinArena dataToFill) {
        // The integer Random.Range excludes its maximum, so the offset is -3 to 2. For example,
        // town level 5 gives 2 to 7 before clamping.
        int towerLevel = Profile.instance.townLevel + UnityEngine.Random.Range(-3, 3);
        towerLevel = Mathf.Clamp(towerLevel, 1, Info.experience.Length);
        dataToFill.TowerUpgrade = towerLevel;

        ExperienceInfo fromExpInfo = Info.experience[towerLevel - 1];
        // Experience lies between this level's threshold and the next; at the top level both
        // bounds are the same entry.
        ExperienceInfo toExpInfo = towerLevel < Info.experience.Length ? Info.experience[towerLevel] : fromExpInfo;
        dataToFill.Experience = (int) UnityEngine.Random.Range(fromExpInfo.experience, toExpInfo.experience);

        dataToFill.TotalGames = 100;
        dataToFill.WinCount = UnityEngine.Random.Range(10, 90);
    }

    private SharedHero detectEnemyHeroParameters(List<int> exclusions, SharedHero playersHero) {
        if (playersHero == null) {
            return null;
        }

        List<int> freeHeroes = detectFreeHeroIds(exclusions);
        randomizeHeroOrder(freeHeroes);
        return findEnemyHero(playersHero, freeHeroes);
    }

    /// <summary>
    /// Returns the first shuffled candidate whose accepted level equals the player's hero level.
    /// Otherwise it keeps the in-range candidate with the closest level, and the earlier one wins
    /// ties because the comparison is strict.
    /// </summary>
    private SharedHero findEnemyHero(SharedHero playersHero, List<int> freeHeroIds) {
        Debug.LogFormat("SEARCH HERO FOR: heroId={0}, level={1}, power={2}", playersHero.ID, playersHero.UpgradeLevel, playersHero.Power);

        SharedHero bestFiting = null;
        for (int i = 0, cnt = freeHeroIds.Count; i < cnt; ++i) {
            int heroId = freeHeroIds[i];
            HeroProfile hero = EnemyHeroManipulator.createHero(heroId);
            ItemInfo[] heroArmorItemInfo = _itemsForHeroes[getIndexForItem(hero.kind, ItemKind.Armor)];
            ItemInfo[] heroWeaponItemInfo = _itemsForHeroes[getIndexForItem(hero.kind, ItemKind.Weapon)];
            ItemInfo[] heroHelmetItemInfo = _itemsForHeroes[getIndexForItem(hero.kind, ItemKind.Helmet)];

            SharedHero variant = variateHeroParameters(hero, heroArmorItemInfo, heroWeaponItemInfo, heroHelmetItemInfo, playersHero);
            if (variant != null) {
                if (variant.UpgradeLevel == playersHero.UpgradeLevel) {
                    Debug.LogFormat("CHECK HERO: heroId={0}, level={1}, power={2} - EXACT MATCH", variant.ID, variant.UpgradeLevel, variant.Power);
                    return variant;
                }
                else {
                    Debug.LogFormat("CHECK HERO: heroId={0}, level={1}, power={2} - IN RANGE", variant.ID, variant.UpgradeLevel, variant.Power);
                    if (bestFiting != null) {
                        if (Mathf.Abs(bestFiting.UpgradeLevel - playersHero.UpgradeLevel) > Mathf.Abs(variant.UpgradeLevel - playersHero.UpgradeLevel)) {
                            bestFiting = variant;
                        }
                    }
                    else {
                        bestFiting = variant;
                    }
                }
            }
            else {
                Debug.LogFormat("CHECK HERO: heroId={0} - not in range", heroId);
            }
        }

        // fallback
        if (bestFiting == null) {
            // When no candidate fits, the first shuffled id is built at the player's level with
            // the first item of each kind; each item array needs at least one entry.
            HeroProfile hero = EnemyHeroManipulator.createHero(freeHeroIds[0]);
            hero.Level = playersHero.UpgradeLevel;
            ItemInfo[] heroArmorItemInfo = _itemsForHeroes[getIndexForItem(hero.kind, ItemKind.Armor)];
            ItemInfo[] heroWeaponItemInfo = _itemsForHeroes[getIndexForItem(hero.kind, ItemKind.Weapon)];
            ItemInfo[] heroHelmetItemInfo = _itemsForHeroes[getIndexForItem(hero.kind, ItemKind.Helmet)];
            
            int armorItemId = heroArmorItemInfo[0].id;
            int weaponItemId = heroWeaponItemInfo[0].id;
            int helmetItemId = heroHelmetItemInfo[0].id;
            EnemyHeroManipulator.createItemsForHero(hero, new int[] { armorItemId, weaponItemId, helmetItemId });
            bestFiting = HeroDataAccess.createHeroData(hero);
            Debug.LogFormat("NO HERO FOUND, DEFAULT CREATED: heroId={0}, level={1}, power={2} - IN RANGE", bestFiting.ID, bestFiting.UpgradeLevel, bestFiting.Power);
        }
        return bestFiting;
    }

    /// <summary>
    /// Window is [0.75, 2.25) of the scaled player hero power: power 1000 at scale 1.2 gives [900,
    /// 2700). Up to three random item sets are tried. A weak hero climbs levels until it reaches
    /// the lower limit; a strong one descends until it falls below the upper limit. Null means no
    /// attempt reached the window.
    /// </summary>
    private SharedHero variateHeroParameters(HeroProfile hero, ItemInfo[] heroArmorItemInfo, ItemInfo[] heroWeaponItemInfo, ItemInfo[] heroHelmetItemInfo, SharedHero playersHero) {
        float heroPower = playersHero.Power * _powerScale;
        float lowerLimit = heroPower * 0.75f;
        float upperLimit = heroPower * 2.25f;
        for (int variationCount = 0; variationCount < 3; ++variationCount) {
            int armorItemId = heroArmorItemInfo[UnityEngine.Random.Range(0, heroArmorItemInfo.Length)].id;
            int weaponItemId = heroWeaponItemInfo[UnityEngine.Random.Range(0, heroWeaponItemInfo.Length)].id;
            int helmetItemId = heroHelmetItemInfo[UnityEngine.Random.Range(0, heroHelmetItemInfo.Length)].id;

            EnemyHeroManipulator.createItemsForHero(hero, new int[] { armorItemId, weaponItemId, helmetItemId });
            Debug.LogFormat("CHECK HERO: heroId={0}, item1={1}, item2={2}, item3={3}", hero.Id, armorItemId, weaponItemId, helmetItemId);

            // Reset each attempt, since an earlier pass may have left another level.
            hero.Level = playersHero.UpgradeLevel;
            float enemyPower = hero.TotalPower;

            if (lowerLimit <= enemyPower && enemyPower < upperLimit) {
                return HeroDataAccess.createHeroData(hero);
            }
            else if (enemyPower < lowerLimit) {
                for (int level = playersHero.UpgradeLevel + 1; level <= hero.upgrades.Length; ++level) {
                    hero.Level = level;
                    enemyPower = hero.TotalPower;
                    if (enemyPower >= lowerLimit) {
                        return HeroDataAccess.createHeroData(hero);
                    }
                }
            }
            else {
                for (int level = playersHero.UpgradeLevel - 1; level >= 1; --level) {
                    hero.Level = level;
                    enemyPower = hero.TotalPower;
                    if (enemyPower < upperLimit) {
                        return HeroDataAccess.createHeroData(hero);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// In-place random pair swaps, three per id; lists of zero or one id are untouched.
    /// </summary>
    private void randomizeHeroOrder(List<int> freeHeroIds) {
        int cnt = freeHeroIds.Count;
        if (cnt > 1) {
            for (int i = 0; i < cnt * 3; ++i) {
                int i1 = UnityEngine.Random.Range(0, cnt);
                int i2 = UnityEngine.Random.Range(0, cnt);

                int tmp = freeHeroIds[i1];
                freeHeroIds[i1] = freeHeroIds[i2];
                freeHeroIds[i2] = tmp;
            }
        }
    }

    /// <summary>
    /// If every hero is excluded, all heroes become candidates again.
    /// </summary>
    private List<int> detectFreeHeroIds(List<int> exclusions) {
        HeroInfo[] freeHeroes = Array.FindAll(Info.heroes, x => !exclusions.Contains(x.id));
        if (freeHeroes == null || freeHeroes.Length == 0) {
            freeHeroes = Info.heroes;
        }

        List<int> res = new List<int>(freeHeroes.Length);
        for (int i = 0, cnt = freeHeroes.Length; i < cnt; ++i) {
            res.Add(freeHeroes[i].id);
        }
        return res;
    }

    private List<SharedClientUnit> detectEnemyUnitsParameters(List<int> exclusions, List<SharedClientUnit> playersUnits) {
        List<SharedClientUnit> res = new List<SharedClientUnit>();
        for (int i = 0; i < playersUnits.Count; ++i) {
            SharedClientUnit playerUnit = playersUnits[i];

            float plrTotalPower = (float) playerUnit.Power * playerUnit.Count;
            Debug.LogFormat("SEARCH OPPONENT UNIT FOR: id={0}, level={1}, count={3}, power={2}, totalPower={4}", playerUnit.ID, playerUnit.UpgradeLevel, playerUnit.Power, playerUnit.Count, plrTotalPower);

            SharedClientUnit botUnit = null;
            if (UnitType.isBoss(playerUnit.ID)) {
                botUnit = new SharedClientUnit() { ID = playerUnit.ID, UpgradeLevel = playerUnit.UpgradeLevel, Count = playerUnit.Count, Power = playerUnit.Power };
            }
            else if (UnitType.isUnit(playerUnit.ID)) {
                UnitPowerRecord foundUnit = findEnemyForUnit(playerUnit, exclusions, res);
                // This is the caller's list, so later units and the hero search both avoid this
                // id.
                exclusions.Add(foundUnit.unitId);

                // Rounded to nearest, minimum 1. Player power 200, count 10, scale 1.0 and
                // replacement power 300 give 2000 / 300 + 0.5 = 7.17, so 7 units.
                int botUnitCount = (int) ((0.5f + plrTotalPower * _powerScale / foundUnit.power));
                if (botUnitCount < 1) {
                    botUnitCount = 1;
                }

                botUnit = new SharedClientUnit() { ID = foundUnit.unitId, UpgradeLevel = foundUnit.level, Count = botUnitCount, Power = (long) foundUnit.power };
            }
            else {
                Debug.LogError("wrong unit type: " + playerUnit.ID);
            }

            res.Add(botUnit);
            Debug.LogFormat("UNIT CHOSED: id={0}, level={1}, count={3}, power={2}, totalPower={4}", botUnit.ID, botUnit.UpgradeLevel, botUnit.Power, botUnit.Count, botUnit.Power * botUnit.Count);
        }

        return res;
    }

    /// <summary>
    /// Window is [0.7, 1.5) of the scaled per-unit power. Units already chosen for this army are
    /// always skipped. Excluded ids are dropped unless that empties the window. If the window
    /// itself is empty, every not-yet-chosen record is used regardless of power.
    /// </summary>
    private UnitPowerRecord findEnemyForUnit(SharedClientUnit u, List<int> exclusions, List<SharedClientUnit> alreadyChoosedUnits) {
        StringBuilder sb = new StringBuilder(1024);

        float targetPower = u.Power * _powerScale;
        float powerFrom = targetPower * 0.7f;
        float powerTo = targetPower * 1.5f;

        List<UnitPowerRecord> allUnitsExceptChoosen = _unitPowers.FindAll(x => alreadyChoosedUnits.FindIndex(y => y.ID == x.unitId) < 0);
        List<UnitPowerRecord> allUnitsInRange = allUnitsExceptChoosen.FindAll(x => powerFrom <= x.power && x.power < powerTo);

        allUnitsInRange.RemoveAll(x => alreadyChoosedUnits.FindIndex(y => y.ID == x.unitId) >= 0);

        List<UnitPowerRecord> unitsNotInExclusions = allUnitsInRange.FindAll(x => exclusions.IndexOf(x.unitId) < 0);
        if (unitsNotInExclusions.Count == 0) {
            sb.AppendLine("roll back to allUnitsInRange");
            unitsNotInExclusions = allUnitsInRange;
        }

        if (unitsNotInExclusions.Count == 0) {
            sb.AppendLine("roll back to allUnitsExceptChoosen");
            unitsNotInExclusions = allUnitsExceptChoosen;
        }

        // Nearest level to the player's unit first.
        unitsNotInExclusions.Sort((x, y) => Mathf.Abs(x.level - u.UpgradeLevel) - Mathf.Abs(y.level - u.UpgradeLevel));

        sb.AppendFormat("units found: all={0}, other={1}", allUnitsInRange.Count, unitsNotInExclusions.Count).AppendLine();
        for (int i = 0, cnt = Mathf.Min(unitsNotInExclusions.Count, 50); i < cnt; ++i) {
            sb.AppendFormat("  unit id={0}, level={1}, power={2}", unitsNotInExclusions[i].unitId, unitsNotInExclusions[i].level, unitsNotInExclusions[i].power).AppendLine();
        }

        if (unitsNotInExclusions.Count > 50) {
            sb.AppendFormat("  ...").AppendLine();
        }

        Debug.Log(sb.ToString());

        // Only records at exactly the nearest level remain, then one is picked at random. For
        // player level 5 with candidates at 4 and 6, whichever sorts first wins and the other
        // level is dropped.
        int targetLevel = unitsNotInExclusions[0].level;
        List<UnitPowerRecord> finalList = unitsNotInExclusions.FindAll(x => x.level == targetLevel);

        return finalList[UnityEngine.Random.Range(0, finalList.Count)];
    }

    private static List<int> getArmyUnitIds(RequestJoinArena army) {
        List<int> unitIds = new List<int>();
        for (int i = 0, cnt = army.SelectedUnits.Count; i < cnt; ++i) {
            unitIds.Add(army.SelectedUnits[i].ID);
        }

        if (army.SelectedHero != null) {
            unitIds.Add(army.SelectedHero.ID);
        }

        return unitIds;
    }
    
    /// <summary>
    /// Clone first, then step Level from 1 to the upgrade count and record each power.
    /// </summary>
    private void precalculateUnitPowers () {
        _unitPowers.Clear();
        for (int i = 0, icnt = Profile.instance.units.Length; i < icnt; i++)
        {
            UnitProfile unit = Profile.instance.units[i].clone();

            for (int j = 1, jcnt = unit.getUpgradeCount(); j <= jcnt; j++) {
                unit.Level = j;

                float power = unit.TotalPower;
                if (power > 0.1f) {
                    _unitPowers.Add(new UnitPowerRecord(unit.Id, j, power));
                }
            }
        }

        _unitPowers.Sort((x, y) => x.power.CompareTo(y.power));
    }

    private void splitAllHeroItems() {
        _itemsForHeroes = new ItemInfo[9][];
        for (HeroKind hk = HeroKind.Warrior; hk <= HeroKind.Mage; ++hk) {
            for (ItemKind ik = ItemKind.Weapon; ik <= ItemKind.Helmet; ++ik) {
                ItemInfo[] matchingItems = Array.FindAll(Info.items, x => x.heroKind == hk && x.kind == ik);
                _itemsForHeroes[getIndexForItem(hk, ik)] = matchingItems;
            }
        }
    }

    /// <summary>
    /// Slot is (hk - 1) * 3 + (ik - 1): values 2 and 3 give slot 5. It stays inside nine slots only
    /// while both looped enum ranges span values 1 to 3.
    /// </summary>
    private static int getIndexForItem(HeroKind hk, ItemKind ik) {
        return (((int) hk) - 1) * 3 + (int) ik - 1;
    }
}

/// <summary>
/// One row of the power table: unit id, upgrade level and total power at that level.
/// </summary>
public struct UnitPowerRecord {
    public readonly int unitId;
    public readonly int level;
    public readonly float power;

    public UnitPowerRecord(int unitId, int level, float power) {
        this.unitId = unitId;
        this.level = level;
        this.power = power;
    }
}

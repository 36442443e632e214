/*
 * Decides which units the AI buys on one spawn check. It reads the UI warrior buttons that still
 * have stock, greedily queues affordable units, and records the most expensive type, a secondary
 * type and the most expensive affordable type. Level rules then either keep the queue, replace it
 * with one unit, or clear checkOneMoreTime to stop spawning. Level_4 keeps the whole greedy queue,
 * while other levels return at most one unit per check. Button indices are positions in
 * _warriorBtnList, which is rebuilt on every check, so the steps in CheckForSpawningUnits must run
 * in order.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class AISpawningUnitsManager
{
    /// <summary>
    /// The opposing race; its created_units count drives the first-move hold and the fallback to
    /// the most expensive affordable unit.
    /// </summary>
    public Race humanPlayer;
    public Race race;
    public LevelAI lvlAI;
    public Player currentPlayer;

    private List<int> _unitIdsToCreate;
    private List<GameObject> _warriorBtnList;
    private SpawningUnitInfo _mostExpensiveUnit;
    private SpawningUnitInfo _secondaryExpensiveUnit;
    private SpawningUnitInfo _mostExpensiveAvailableUnit;
    private WarriorCost _totalSpentStones;
    private WarriorCost _remainderStones;
    private bool _canCreateAnyUnit;
    private int _longRangeUnitDistance = 5;
    /// <summary>
    /// Read by AIPlayer after each check; false ends spawning for the turn.
    /// </summary>
    public bool checkOneMoreTime = true;

    public AISpawningUnitsManager(Player owner, LevelAI aiLevel)
    {
        lvlAI = aiLevel;
        currentPlayer = owner;
        race = owner.race;
        humanPlayer = race.against_race;
    }

    public void CheckForSpawningUnits(bool isFirstCheck)
    {
        InitializeProperties();

        GetUnitsButtons();

        FindUnitsForSpawn();

        CheckAILevelCondition(isFirstCheck);
    }

    private void InitializeProperties()
    {
        // Every field is reset on each check, so results reflect only the current stones and
        // buttons.
        checkOneMoreTime = true;
        _canCreateAnyUnit = false;
        _unitIdsToCreate = new List<int>();
        _warriorBtnList = new List<GameObject>();
        _secondaryExpensiveUnit = new SpawningUnitInfo();
        _mostExpensiveUnit = new SpawningUnitInfo();
        _mostExpensiveAvailableUnit = new SpawningUnitInfo();
        _totalSpentStones = new WarriorCost();
        _remainderStones = new WarriorCost();
        // Remaining stones start at the player's current counts and are spent down by the greedy
        // queue.
        _remainderStones.purple = currentPlayer.purpleCount;
        _remainderStones.green = currentPlayer.greenCount;
        _remainderStones.blue = currentPlayer.blueCount;
    }

    private void GetUnitsButtons()
    {
        // Buttons come from the GameUI on the object named UICanvas; only non-null buttons whose
        // unitCount is above zero are kept.
        GameUI gameUI = GameObject.Find("UICanvas").GetComponent<GameUI>();
        GameObject[] buttonsFromUi = gameUI.playerControls2.getWarriorButtons();

        for (int i = 0; i < buttonsFromUi.Length; i++) 
        {
            if (buttonsFromUi[i] != null && buttonsFromUi[i].GetComponent<WarriorButton>().unitCount > 0)
                _warriorBtnList.Add(buttonsFromUi[i]);
        }
    }

    private void FindUnitsForSpawn()
    {
        // This must run before the loop, because it also fills _secondaryExpensiveUnit and
        // _canCreateAnyUnit, which are used later.
        FindMostExpensiveUnit();

        for (int i = 0; i < _warriorBtnList.Count; i++) {
            if (_warriorBtnList[i].GetComponent<WarriorButton>().unitCount < 1) 
            {
                continue;
            }

            // Affordability here is checked against the player's full counts, so
            // _mostExpensiveAvailableUnit is the priciest type that can be bought on its own,
            // regardless of the greedy spending below.
            if (IsEnoughStonesForUnitButtonID(i)) {
                WarriorCost curCost = GetUnitCost(i);

                if (_mostExpensiveAvailableUnit.costSum < (curCost.blue + curCost.purple + curCost.green))
                {
                    _mostExpensiveAvailableUnit.buttonID = i;
                    _mostExpensiveAvailableUnit.costSum = curCost.blue + curCost.purple + curCost.green;
                }

                GameObject warrior = _warriorBtnList[i];
                // Counts how many of this unit id are already queued, so the button's stock is not
                // exceeded.
                int[] repeatBtnsList = Array.FindAll(_unitIdsToCreate.ToArray(), x => x == _warriorBtnList[i].GetComponent<WarriorButton>().GetUnitId);

                if ((warrior.GetComponent<WarriorButton>().unitCount - repeatBtnsList.Length) > 0 &&
                    curCost.blue <= _remainderStones.blue &&
                    curCost.green <= _remainderStones.green &&
                    curCost.purple <= _remainderStones.purple)
                {
                    _totalSpentStones.blue += curCost.blue;
                    _totalSpentStones.green += curCost.green;
                    _totalSpentStones.purple += curCost.purple;

                    _remainderStones.blue -= curCost.blue;
                    _remainderStones.green -= curCost.green;
                    _remainderStones.purple -= curCost.purple;                    

                    _unitIdsToCreate.Add(_warriorBtnList[i].GetComponent<WarriorButton>().GetUnitId);
                    // i-- retries the same button, buying it repeatedly until stock or remaining
                    // stones run out. Example: with a cost of blue 2, remaining blue 5 and stock
                    // 3, the unit is queued twice (5 to 3 to 1); the third try fails on stones and
                    // the loop moves on.
                    i--;
                }
            }
        }
    }

    private void FindMostExpensiveUnit()
    {
        var canByCounter = 0;
        for (int warriorBtnCount = 0; warriorBtnCount < _warriorBtnList.Count; warriorBtnCount++) {
            WarriorCost curCost = GetUnitCost(warriorBtnCount);
            int costSum = (curCost.blue + curCost.green + curCost.purple);

            // The secondary unit is the previous maximum at the moment it is replaced, not
            // necessarily the second highest: sums 5, 9, 7 leave most = 9 and secondary = 5. On
            // ties the earlier button is kept.
            if (costSum > _mostExpensiveUnit.costSum) {
                _secondaryExpensiveUnit.costSum = _mostExpensiveUnit.costSum;
                _secondaryExpensiveUnit.buttonID = _mostExpensiveUnit.buttonID;

                _mostExpensiveUnit.costSum = costSum;
                _mostExpensiveUnit.buttonID = warriorBtnCount;
            }

            if (curCost.blue <= currentPlayer.blueCount && 
                curCost.green <= currentPlayer.greenCount && 
                curCost.purple <= currentPlayer.purpleCount)
            {
                canByCounter++;
            }        
        }

        CheckForCreateAnyUnit(canByCounter);
    }

    private void CheckForCreateAnyUnit(int canBuyUnitTypeCount)
    {
        // True only when every listed type is affordable; an empty list also yields true, since 0
        // equals 0.
        if (canBuyUnitTypeCount == _warriorBtnList.Count)
        {
            _canCreateAnyUnit = true;
        }
    }

    private void CheckAILevelCondition(bool isFirstCheck)
    {
        // If nothing is queued or the warrior cap is reached, spawning ends regardless of level.
        if (_unitIdsToCreate.Count == 0 || currentPlayer.warriorsCounter.IsMax())
        {
            checkOneMoreTime = false;
            return;
        }

        // Level_4 keeps the full greedy queue; other levels either replace it with a single unit
        // below or stop.
        if (lvlAI != LevelAI.Level_4)
        {
            //if 1st move and player spawns less then 3 units, try not spawn units
            if (isFirstCheck && humanPlayer.created_units.Count == 0 && _unitIdsToCreate.Count < 3 && lvlAI == LevelAI.Level_1)
            {
                checkOneMoreTime = false;
                return;
            }

            // With fewer than three units of its own, a level other than Level_3 whose priciest
            // unit has attack range 5 or more may switch to the secondary unit.
            if (race.created_units.Count < 3)
            {
                //CheckForShortRangeUnits
                int expensiveUnitId = _warriorBtnList[_mostExpensiveUnit.buttonID].GetComponent<WarriorButton>().GetUnitId;
                BaseUnitProfile unit = race.findUnitProfile(expensiveUnitId);

                if (lvlAI != LevelAI.Level_3 && unit.StatAttackRange >= _longRangeUnitDistance)
                {
                    FindCloseRangeUnit();
                }
            }
            else if (!_canCreateAnyUnit && race.created_units.Count > 3)
            {
                // More than three own units with at least one type unaffordable stops spawning;
                // exactly three units skips both checks.
                checkOneMoreTime = false;
                return;
            }

            // The most expensive type is preferred; the most expensive affordable type is used
            // only once the opposing race has units.
            if (IsEnoughStonesForUnitButtonID(_mostExpensiveUnit.buttonID))
            {
                CreateUnit(_mostExpensiveUnit.buttonID);
            }
            else if (humanPlayer.created_units.Count > 0 && IsEnoughStonesForUnitButtonID(_mostExpensiveAvailableUnit.buttonID))
            {
                CreateUnit(_mostExpensiveAvailableUnit.buttonID);
            }
            else
            {
                checkOneMoreTime = false;
                return;
            }
        }
    }

    private void FindCloseRangeUnit()
    {
        bool hasCloseRangeUnit = false;
        for (int i = 0; i < race.created_units.Count; i++)
        {
            BaseUnitProfile unitProfile = race.findUnitProfile(race.created_units[i].id);

            // A range below 3 counts as close; ranges 3 and 4 count as neither close here nor long
            // range above.
            if (unitProfile.StatAttackRange < 3)
            {
                hasCloseRangeUnit = true;
            }
        }

        if (!hasCloseRangeUnit)
        {
            // Without a recorded secondary unit (buttonID -1), the most expensive unit stays the
            // target.
            if (_secondaryExpensiveUnit.buttonID < 0)
                return;

            _mostExpensiveUnit.buttonID = _secondaryExpensiveUnit.buttonID;
            _mostExpensiveUnit.costSum = _secondaryExpensiveUnit.costSum;
        }
    }

    private void CreateUnit(int unitButtonID)
    {
        WarriorCost curCost = GetUnitCost(unitButtonID);
        // Spent stones are overwritten with this one unit's cost, and the queue is reduced to its
        // id, so non-Level_4 checks return a single unit.
        _totalSpentStones.blue = curCost.blue;
        _totalSpentStones.green = curCost.green;
        _totalSpentStones.purple = curCost.purple;

        _unitIdsToCreate.Clear();
        _unitIdsToCreate.Add(_warriorBtnList[unitButtonID].GetComponent<WarriorButton>().GetUnitId);
    }

    private bool IsEnoughStonesForUnitButtonID(int unitButtonID)
    {
        // A buttonID of -1 marks an unset SpawningUnitInfo, which counts as unaffordable.
        if (unitButtonID < 0)
            return false;

        WarriorCost curCost = GetUnitCost(unitButtonID);

        if (curCost.blue <= currentPlayer.blueCount &&
            curCost.green <= currentPlayer.greenCount &&
            curCost.purple <= currentPlayer.purpleCount)
        {
            return true;
        } else
        {
            return false;
        }
    }

    private WarriorCost GetUnitCost(int buttonID)
    {
        // Maps a position in _warriorBtnList to its unit profile's cost.
        int warriorId = _warriorBtnList[buttonID].GetComponent<WarriorButton>().GetUnitId;
        BaseUnitProfile unit = race.findUnitProfile(warriorId);
        return unit.cost;
    }

    public List<int> GetSpawningUnits()
    {
        // Returns the live list; AIPlayer clears it after requesting the units.
        return _unitIdsToCreate;
    }

    public void OnEndMove(Player p = null)
    {
    }
}

public class SpawningUnitInfo
{
    /// <summary>
    /// -1 means no button has been chosen.
    /// </summary>
    public int buttonID = -1;
    public int costSum;
}

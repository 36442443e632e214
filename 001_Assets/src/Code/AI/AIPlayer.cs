/*
 * Runs a computer-controlled opponent's turns in the chip-matching game. When its move starts it
 * may use hero abilities, then spawns units in a timed loop, then picks and plays one chip path.
 * Start builds the spawning manager at once and fills in the level AI and hero abilities half a
 * second later. Each turn runs StartMove, then a 0.1 second deferred move, then repeated spawn
 * checks through a coroutine, and finally a match raised through the _matchChips flag that Update
 * consumes. The canMove flag, cleared by LockMove and EndMove, gates the deferred move and the
 * chip match, so calls scheduled before the turn ended do nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class AIPlayer : Player
{
    private bool canMove;
    /// <summary>
    /// Raised by the spawning code and consumed by Update, which turns each raise into one
    /// MatchChips call.
    /// </summary>
    private bool _matchChips;
    private List<Vector2> selectedPoses;
    private List<int> unitIdsToCreate;
    private AISpawningUnitsManager _spawningManager;
    private Coroutine _spawnUnitsCoroutine;
    private LevelAI _lvlAI;
    private HeroProfile hero;
    private HeroAbilities _heroAbilities;

    /// <summary>
    /// Makes only the first spawn check of each move report itself as first: DeferredMove sets it
    /// and CheckForSpawningUnits clears it after passing it on.
    /// </summary>
    private bool _firstTimeUnitSpawnCheck = true;

    void Start()
    {
        // Profile and AILevel are read half a second after Start, so the manager built below
        // receives _lvlAI while it is still unassigned.
        Invoke("DeferredInitAbilities", 0.5f);
        InitializeSpawnUnitManager();
    }

    private void InitializeSpawnUnitManager()
    {
        _spawningManager = new AISpawningUnitsManager(this, _lvlAI);
        // Lets the manager react each time this player's move ends.
        OnEndMove += _spawningManager.OnEndMove;
    }

    private void DeferredInitAbilities()
    {
        _lvlAI = AILevel.instance.lvlAI;
        // The manager was given the unassigned field in Start, so it must be updated here.
        _spawningManager.lvlAI = _lvlAI;
        Debug.Log("Enemy level = " + _lvlAI);

        // Hero abilities apply only at a boss location with a selected hero; otherwise hero stays
        // null and UseAbilities does nothing.
        if (Profile.instance.isBossCurrentLocation)
        {
            hero = Profile.instance.currentSelectedHero;

            if (hero != null)
            {
                _heroAbilities = new HeroAbilities();
                _heroAbilities.hero = this;
                for (int i = 0; i < hero.info.abilities.Length; i++)
                {
                    _heroAbilities.CheckActiveAbility(hero.abilities[i]);
                    _heroAbilities.CheckPassiveAbility(hero.abilities[i]);
                }
            }
        }

        UsePassiveAbilityOnStart();
    }

    void Update()
    {
        if (_matchChips)
        {
            // Cleared before the call so that one raise gives exactly one match.
            _matchChips = false;
            MatchChips();
        }

        UsePassiveAbilityOnUpdate();
    }

    public override void StartMove()
    {
        canMove = true;

        DispatchOnStartMove();

        // In arena mode the move starts, but no abilities, spawning or matching are scheduled.
        if (_isArena) return;

        // A name-based Invoke lets LockMove and EndMove cancel this pending call with
        // CancelInvoke.
        Invoke("DeferredMove", 0.1f);
    }

    public override void LockMove()
    {
        canMove = false;
        CancelInvoke("DeferredMove");

        DispatchOnLockMove();
    }

    public override void EndMove()
    {
        canMove = false;
        CancelInvoke("DeferredMove");

        base.EndMove();
    }

    private void DeferredMove()
    {
        // Skips the move if it was locked or ended between scheduling and running.
        if (!canMove) return;

        UseAbilities();
        _firstTimeUnitSpawnCheck = true;
        CheckForSpawningUnits();
    }

    private void UseAbilities()
    {
        if (hero != null)
        {
            if (_heroAbilities.isTrapAbilityCanUse)
            {
                CreateTraps();
            }

            if (_heroAbilities.isTheftAbilityCanUse)
            {
                StealChips();
            }
        }
    }

    private void CheckForSpawningUnits()
    {
        _spawningManager.CheckForSpawningUnits(_firstTimeUnitSpawnCheck);
        // Recursive calls from CreateUnitsWithDelay therefore pass false.
        _firstTimeUnitSpawnCheck = false;

        unitIdsToCreate = _spawningManager.GetSpawningUnits();
        Debug.Log("SPAWN: unitIdsToCreate.Count = " + unitIdsToCreate.Count);
        // While the manager asks for another check, the listed units are created and this method
        // runs again. When it stops asking, spawning ends and the chip match is raised.
        if (!_spawningManager.checkOneMoreTime)
        {
            _matchChips = true;
            stopSpawningUnits();
            return;
        }

        _spawnUnitsCoroutine = StartCoroutine(CreateUnitsWithDelay(0.3f));
    }

    /// <summary>
    /// Waits the delay, then requests the units 0.3 seconds apart. For three ids and a delay of
    /// 0.3, the requests come at about 0.3, 0.6 and 0.9 seconds, and the next check at about 1.2.
    /// </summary>
    IEnumerator CreateUnitsWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);

        for (int i = 0; i < unitIdsToCreate.Count; i++)
        {
            warriorsCounter.Increase();

            game.requestUnit(userId, unitIdsToCreate[i]);
            
            yield return new WaitForSeconds(0.3f);
        }

        // The match flag is raised after every batch, not only when spawning stops.
        _matchChips = true;

        unitIdsToCreate.Clear();
        CheckForSpawningUnits();
    }

    private void stopSpawningUnits()
    {
        if (_spawnUnitsCoroutine != null)
        {
            StopCoroutine(_spawnUnitsCoroutine);
            _spawnUnitsCoroutine = null;
        }
    }

    private void CreateTraps()
    {
        game.isEnemyCreateTrap = true;
        _heroAbilities.isTrapAbilityCanUse = false;
        // The ability is disabled now, and the cooldown callback enables it again.
        _heroAbilities.StartCooldown(_heroAbilities.trapCD, () => _heroAbilities.isTrapAbilityCanUse = true);

        for (int i = 0; i < _heroAbilities.trapCount; i++)
        {
            // Random.Range with ints excludes the upper bound, so x and y stay inside the map.
            int x = UnityEngine.Random.Range(0, game.MAP_WIDTH);
            int y = UnityEngine.Random.Range(0, game.MAP_HEIGHT);
            if (!game.map[x, y].isTrapEnemy)
            {
                var curChip = game.map[x, y];
                curChip.isTrapEnemy = true;
                game.enemyTrapList.Add(curChip);
            }
            else
            {
                // An already trapped cell does not count, because stepping i back retries it, so
                // the loop ends only after trapCount new cells are trapped.
                i--;
            }
        }
    }

    private void StealChips()
    {
        // The victim is the player at index 0 of game.players.
        Player p = game.players[0];

        float resource = p.blueCount + p.purpleCount + p.greenCount;
        // Stealing needs more than four blue, purple and green chips in total: 2+2+1 = 5
        // qualifies, 2+1+1 = 4 does not. The cooldown also starts only in this case.
        if (resource > 4)
        {
            if (_heroAbilities.stealChance > 0f)
            {
                WarriorCost stolen = p.ChipsSteal(_heroAbilities.stealChance);

                blueCount += stolen.blue;
                greenCount += stolen.green;
                purpleCount += stolen.purple;
            }

            _heroAbilities.StartCooldown(_heroAbilities.theftCD, () => _heroAbilities.isTheftAbilityCanUse = true);
        }
    }

    private IEnumerator DelayedAction(float delay, Action action)
    {
        yield return new WaitForSeconds(delay);
        if (action != null)
            action();
    }

    void MatchChips()
    {
        if (!canMove) return;

        StartCoroutine(DelayedAction(0.3f, delegate
        {
            // Checked again because the move may have been locked or ended during the 0.3 second
            // wait.
            if (canMove)
            {
                List<MatchPath> pathes = game.matcher.GetPathes();
                if (pathes.Count > 0)
                {
                    selectedPoses = SelectPath(pathes).poses;
                    // The chosen positions are stored and turned into map indexes, which doTurn
                    // takes.
                    List<int> indexes = game.map.chipPositionsToIndexes(selectedPoses);
                    game.doTurn(userId, indexes);
                }
            }
        }));
    }

    /// <summary>
    /// When the gate is at or below half health (with a maximum of 100, a health of 50 qualifies),
    /// the first choice is a path holding a Hammer bonus chip. Otherwise it is the best path of the
    /// scarcest resource kind, falling back to the best path of any kind.
    /// </summary>
    MatchPath SelectPath(List<MatchPath> pathes)
    {
        // check gate health
        if (race.Gate.Health <= race.Gate.MaxHealth / 2f)
        {
            //get path with hammer
            MatchPath withHammer = null;
            // The Red, Green and Purple paths are searched first; other kinds are searched only if
            // none of these holds a hammer.
            foreach (MatchPath path in pathes)
            {
                if (path.kind == ChipKindLocal.Red || path.kind == ChipKindLocal.Green || path.kind == ChipKindLocal.Purple)
                {
                    bool have = false;
                    foreach (Chip chip in path.bonusChips)
                    {
                        if (chip.kind == ChipKindLocal.Hammer)
                        {
                            have = true;
                            break;
                        }
                    }
                    if (have)
                    {
                        // Because && binds tighter than ||, a path replaces the pick if it is
                        // longer, or equally long with more bonus chips; on a full tie the earlier
                        // path stays. Every search below uses the same rule.
                        if (withHammer == null || withHammer.poses.Count < path.poses.Count || withHammer.poses.Count == path.poses.Count && withHammer.bonusChips.Count < path.bonusChips.Count)
                        {
                            withHammer = path;
                        }
                    }
                }
            }

            if (withHammer == null)
            {
                foreach (MatchPath path in pathes)
                {
                    if (path.kind != ChipKindLocal.Red && path.kind != ChipKindLocal.Green && path.kind != ChipKindLocal.Purple)
                    {
                        bool have = false;
                        foreach (Chip chip in path.bonusChips)
                        {
                            if (chip.kind == ChipKindLocal.Hammer)
                            {
                                have = true;
                                break;
                            }
                        }
                        if (have)
                        {
                            if (withHammer == null || withHammer.poses.Count < path.poses.Count || withHammer.poses.Count == path.poses.Count && withHammer.bonusChips.Count < path.bonusChips.Count)
                            {
                                withHammer = path;
                            }
                        }
                    }
                }
            }

            if (withHammer != null)
            {
                return withHammer;
            }
        }

        // select path with minimum ammount
        ChipKindLocal needKind = ChipKindLocal.None;

        // Picks the kind with the lowest count, with ties going to Blue and then Green. For
        // example, blue 3, green 3 and purple 5 give Blue.
        if (blueCount <= greenCount && blueCount <= purpleCount)
        {
            needKind = ChipKindLocal.Blue;
        }
        else if (greenCount <= blueCount && greenCount <= purpleCount)
        {
            needKind = ChipKindLocal.Green;
        }
        else if (purpleCount <= blueCount && purpleCount <= greenCount)
        {
            needKind = ChipKindLocal.Purple;
        }

        MatchPath needMatch = null;

        foreach (MatchPath path in pathes)
        {
            if (path.kind == needKind)
            {
                if (needMatch == null || needMatch.poses.Count < path.poses.Count || needMatch.poses.Count == path.poses.Count && needMatch.bonusChips.Count < path.bonusChips.Count)
                {
                    needMatch = path;
                }
            }
        }
        if (needMatch != null)
        {
            return needMatch;
        }
        else
        {
            // No path of the needed kind exists, so the longest Red, Green or Purple path is taken
            // instead.
            MatchPath maxResMatch = null;
            foreach (MatchPath path in pathes)
            {
                if (path.kind == ChipKindLocal.Red || path.kind == ChipKindLocal.Green || path.kind == ChipKindLocal.Purple)
                {
                    if (maxResMatch == null || maxResMatch.poses.Count < path.poses.Count || maxResMatch.poses.Count == path.poses.Count && maxResMatch.bonusChips.Count < path.bonusChips.Count)
                    {
                        maxResMatch = path;
                    }
                }
            }
            // Together the two passes cover every path, so for the non-empty list that MatchChips
            // passes in, the result is not null.
            if (maxResMatch == null)
            {
                foreach (MatchPath path in pathes)
                {
                    if (path.kind != ChipKindLocal.Red && path.kind != ChipKindLocal.Green && path.kind != ChipKindLocal.Purple)
                    {
                        if (maxResMatch == null || maxResMatch.poses.Count < path.poses.Count || maxResMatch.poses.Count == path.poses.Count && maxResMatch.bonusChips.Count < path.bonusChips.Count)
                        {
                            maxResMatch = path;
                        }
                    }
                }
            }
            return maxResMatch;
        }
    }
}

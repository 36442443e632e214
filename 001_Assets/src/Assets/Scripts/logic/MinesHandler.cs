/*
 * Ties each mine to its level: mining starts when the level becomes Completed and stops on any
 * other state, and subscriptions are removed on destroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MinesHandler : CustomLogicHandler {
    private List<LevelProfile> _mineLevels = new List<LevelProfile>();

    public override void start() {
        for (int i = 0; i < Profile.instance.mines.Length; i++) {
            MineProfile mine = Profile.instance.mines[i];
            LevelProfile level = Profile.instance.GetLevel(mine.levelId);
            _mineLevels.Add(level);

            level.OnStateChange += OnLevelStateChange;

            // Levels already completed at start get a progress check here, since the handler only
            // reacts to later state changes.
            if (level.state == AdventureState.Completed) {
                mine.checkProgress();
            }
        }
    }

    public override void destroy() {
        for (int i = 0; i < _mineLevels.Count; i++) {
            _mineLevels[i].OnStateChange -= OnLevelStateChange;
        }
    }

    void OnLevelStateChange(LevelProfile level) {
        bool isMineLevel = _mineLevels.Contains(level);

        if (isMineLevel) {
            // The lookup passes the level's id, matching how start reached the level through
            // mine.levelId.
            MineProfile mine = Profile.instance.GetMineById(level.basedata.id);

            if (level.state == AdventureState.Completed) {
                mine.startMining();
            } else {
                mine.stopMining();
            }
        }
    }
}

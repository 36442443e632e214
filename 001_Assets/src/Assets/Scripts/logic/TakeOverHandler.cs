/*
 * Periodically lets the game take back completed levels. Every Info.raidUpdate hours of
 * TimeManager time it picks a random episode, rolls for its completed levels in order and marks
 * the winners Captured. The last check time lives in the profile, so the schedule carries across
 * sessions.
 */
using System;
using UnityEngine;

public class TakeOverHandler : CustomLogicHandler {
    private int _takeoverCheckIntervalSeconds;

    private int[] _takeOverChances;

    public override void start() {
        // An unset time starts the clock now, so the first check waits a full interval.
        if (Profile.instance.gameLogic.lastTakeoverCheckTime == DateTime.MinValue) {
            Profile.instance.gameLogic.lastTakeoverCheckTime = TimeManager.instance.currentTime;
        }

        _takeoverCheckIntervalSeconds = (int)(Info.raidUpdate * 60 * 60);
        calculateChances();

        TimeManager.instance.OnTick += TimeChanged;
    }

    private void calculateChances() {
        // Builds a falling chance table, e.g. base 50, step 10 and min 15 give 5 slots holding 50,
        // 40, 30, 20 and, in the last slot, 15.
        int steps = Mathf.CeilToInt(Info.offlineRaidCheckBase / Info.offlineRaidCheckStep);
        _takeOverChances = new int[steps];

        int startX = 0;
        int startY = (int)Info.offlineRaidCheckBase;
        while (startY > Info.offlineRaidCheckMin) {
            _takeOverChances[startX] = startY;
            startX++;
            startY -= (int)Info.offlineRaidCheckStep;
        }
        _takeOverChances[steps - 1] = (int)Info.offlineRaidCheckMin;
    }

    public override void destroy() {
        if (TimeManager.instance != null) {
            TimeManager.instance.OnTick -= TimeChanged;
        }
    }

    void TimeChanged() {
        // Seconds left until the next check; zero or less means the check is due.
        int nextCheckSeconds = (int)(_takeoverCheckIntervalSeconds - (TimeManager.instance.currentTime - Profile.instance.gameLogic.lastTakeoverCheckTime).TotalSeconds);
        if (nextCheckSeconds <= 0) {
            checkAllLevelsToTakeover();

            scheduleNextCheck(-nextCheckSeconds);
        }
    }

    void scheduleNextCheck(int secondsExcess) {
        // Keeps checks on the interval grid: with a 3600 s interval and 400 s overdue, the time is
        // set 400 s back, so the next check comes in 3200 s. Several missed intervals still
        // produce one check.
        int seconds = secondsExcess % _takeoverCheckIntervalSeconds;
        DateTime time = TimeManager.instance.currentTime.AddSeconds(-seconds);
        Profile.instance.gameLogic.lastTakeoverCheckTime = time;

        Debug.Log("LAST CHECK TIME: " + Profile.instance.gameLogic.lastTakeoverCheckTime);
    }

    private void checkAllLevelsToTakeover() {
        int randomEpisodeID = Profile.instance.GetRandomEpisodeID();
        LevelProfile[] episodeLevels = Profile.instance.GetLevelsAttachedToEpisode(randomEpisodeID);
        for (int i = 0; i < episodeLevels.Length; i++) {
            if (episodeLevels[i].state == AdventureState.Completed) {
                // Chance depends on the level's position in the episode; Random.Range(0, 100)
                // gives 0 to 99, so 50 passes 51 values in 100. The first failed roll ends the
                // walk, while levels that are not completed are skipped.
                int chanceToTakeover = _takeOverChances[i % _takeOverChances.Length];
                if (UnityEngine.Random.Range(0, 100) <= chanceToTakeover) {
                    Debug.Log("  TEKEDOVER: id=" + episodeLevels[i].basedata.id + ", loseCount=" + episodeLevels[i].levelFailCount);
                    episodeLevels[i].resetFails();
                    episodeLevels[i].state = AdventureState.Captured;
                } else {
                    break;
                }
            }
        }
    }
}

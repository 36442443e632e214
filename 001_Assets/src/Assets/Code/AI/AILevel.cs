/*
 * Picks the AI difficulty each time lvlAI is read, through a lazily created singleton. In raids
 * the level is drawn at random from a range set by the current raid difficulty. Elsewhere a
 * per-level "attempts" counter in PlayerPrefs steps the level up on each read, then switches to
 * random levels. CleanLevels deletes those counters for every PvE and raid level so the stepping
 * starts over.
 */
using UnityEngine;

public class AILevel
{
    private static AILevel __instance;
    private LevelAI _lvlAI;

    public static AILevel instance
    {
        get
        {
            if (__instance == null) __instance = new AILevel();

            return __instance;
        }
    }

    /// <summary>
    /// Reading this property is not side-effect free: each read picks a new level and may advance
    /// the stored attempts counter.
    /// </summary>
    public LevelAI lvlAI
    {
        get
        {
            SetAILevel();
            return _lvlAI;
        }
    }

    private void RemoveKey(string key)
    {
        if (PlayerPrefs.HasKey(key)) PlayerPrefs.DeleteKey(key);
    }

    public void CleanLevels()
    {
        for (int i = 0; i < Profile.instance.PvElevels.Length; i++)
            RemoveKey("attempts " + Profile.instance.PvElevels[i].data.id);
        for (int i = 0; i < Profile.instance.Raidlevels.Length; i++)
            RemoveKey("attempts " + Profile.instance.Raidlevels[i].data.id);
    }
    private void SetAILevel()
    {
        if (Profile.instance.GameType == BattlefieldType.Raid)
        {
            switch (Profile.instance.currentRaidDificult)
            {
                case (int) RaidDifficulty.Normal:
                    _lvlAI = LevelAI.Level_4;    
                    break;
                case (int) RaidDifficulty.Hard:
                    // Unity's integer Random.Range excludes its upper bound, so the +1 makes the
                    // higher level reachable.
                    var a = Random.Range((int) LevelAI.Level_3, (int) LevelAI.Level_4 + 1);
                    _lvlAI = (LevelAI)a;
                    break;
                case (int) RaidDifficulty.Raidmaster:
                    var r = Random.Range((int) LevelAI.Level_2, (int) LevelAI.Level_3 + 1);
                    _lvlAI = (LevelAI)r;
                    break;
                default:
                    var o = Random.Range((int)LevelAI.Level_1, (int)LevelAI.Level_3 + 1);
                    _lvlAI = (LevelAI)o;
                    break;
            }
        }
        else
        {
            // A missing key reads as 0, which marks the first attempt at this level.
            int trys = PlayerPrefs.GetInt("attempts " + Profile.instance.CurrentLevelId);
            if (trys == 0)
            {
                _lvlAI = LevelAI.Level_1;
                // Stores 2, not 1, so the next read takes the trys < 5 branch and casts 2 straight
                // to LevelAI.
                PlayerPrefs.SetInt("attempts " + Profile.instance.CurrentLevelId, 2);
            }
            else if (trys < 5)
            {
                // The counter value itself is used as the enum value. Trace: 2, 3 and 4 are used
                // in turn, and after 4 the stored value becomes 5.
                _lvlAI = (LevelAI) trys;
                trys++;                
                PlayerPrefs.SetInt("attempts " + Profile.instance.CurrentLevelId, trys);
            }
            else if (trys > 4)
            {
                // From the fifth stored value on, the counter stops growing and every read is
                // random.
                var level = Random.Range((int)LevelAI.Level_1, (int)LevelAI.Level_4 + 1);
                _lvlAI = (LevelAI)level;                
            }
            else
            {
                Debug.LogError("Can't determine AI level. Default level is = " + lvlAI);
            }
        }
    }
}

using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Jobs of 001_Assets/src/Assets that read the player's Profile: it is made as App makes it, over static data
// with every list empty but one tower level, and the TimeManager that the profile's saver reads.
public class AssetsJobsTests2
{
    static AssetsJobsTests2()
    {
        RuntimeHelpers.RunClassConstructor(typeof(ArenaServerTests).TypeHandle);
        var info = (StaticInfoTemplate)Blank(typeof(StaticInfoTemplate), 0);
        info.tw = new[] { new StaticInfoTemplate.TowerTemplate { lv = 1 } };
        Info.UpdateFromTemplate(info, false);
        TimeManager.init(new GameObject("time").AddComponent<TimeManager>());
        Profile.init();
    }

    // a template whose arrays are empty and whose parts are blank, as the JSON reader would leave them for "[]"
    static object Blank(Type type, int depth)
    {
        object o = Activator.CreateInstance(type);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (f.FieldType.IsArray)
                f.SetValue(o, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            else if (f.FieldType.IsClass && f.FieldType != typeof(string) && depth < 3 && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                f.SetValue(o, Blank(f.FieldType, depth + 1));
        return o;
    }

    [Fact]
    public void AiGetsHarderWithEachAttemptAtALevelAndByRaidDifficulty()
    {
        Profile.instance.GameType = BattlefieldType.Pve;
        Profile.instance.CurrentLevelId = 12;
        PlayerPrefs.DeleteKey("attempts 12");

        var levels = Enumerable.Range(0, 4).Select(_ => AILevel.instance.lvlAI).ToArray();
        Assert.Equal(new[] { LevelAI.Level_1, LevelAI.Level_2, LevelAI.Level_3, LevelAI.Level_4 }, levels);
        Assert.Equal(5, PlayerPrefs.GetInt("attempts 12"));
        Assert.InRange((int)AILevel.instance.lvlAI, 1, 4);
        Assert.Equal(5, PlayerPrefs.GetInt("attempts 12"));
        PlayerPrefs.DeleteKey("attempts 12");

        Profile.instance.GameType = BattlefieldType.Raid;
        Profile.instance.currentRaidDificult = (int)RaidDifficulty.Normal;
        Assert.Equal(LevelAI.Level_4, AILevel.instance.lvlAI);
        Profile.instance.GameType = BattlefieldType.Pve;
    }
}

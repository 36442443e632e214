/*
 * Tests the components that read the player's Profile: the AI level, the time slot panel, the
 * resource indicator, the puzzle reward, the chest lamps and the localizer. The static constructor
 * builds the shared world once, in order: static data from a blank template, the net config, the
 * TimeManager, then the Profile. It then writes a temporary resources root with a strings file, an
 * empty product list and an empty sound list, from which Strings, ProductManager and a
 * SoundManager are made. Each test builds its component, runs frames through Engine and checks
 * what it shows. Tests share Profile.instance and PlayerPrefs, so the AI test puts back the keys
 * and game type it changes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// Jobs of 001_Assets/src/Assets that read the player's Profile: it is made as App makes it, over static data
// with every list empty but one tower level, and the TimeManager that the profile's saver reads.
public class AssetsProfileJobsTests
{
    static AssetsProfileJobsTests()
    {
        // Runs ArenaServerTests' static constructor first, so its setup exists before this data is
        // loaded.
        RuntimeHelpers.RunClassConstructor(typeof(ArenaServerTests).TypeHandle);
        var info = (StaticInfoTemplate)Blank(typeof(StaticInfoTemplate), 0);
        info.tw = new[] { new StaticInfoTemplate.TowerTemplate { lv = 1 } };
        info.sb = new[] { 5700, 5701, 5702 }.Select(id => new StaticInfoTemplate.SeaBoostTemplate { id = id }).ToArray();
        Info.UpdateFromTemplate(info, false);
        OtherFoldersJobsTests.NetConfigPrefab();
        TimeManager.init(new GameObject("time").AddComponent<TimeManager>());
        Profile.init();

        // A fresh folder name for each run, so files from earlier runs are never read.
        string root = Path.Combine(Path.GetTempPath(), "assets-jobs-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "Resources", "config"));
        File.WriteAllText(Path.Combine(root, "Resources", "config", "assetsJobsStrings.xml"),
            "<Texts><Text Id=\"timeSlotPanelHoursMinSecPattern\" en=\"{0}h {1:00}m {2:00}s\"/><Text Id=\"w_title\" en=\"Hi\"/></Texts>");
        File.WriteAllText(Path.Combine(root, "Resources", "config", "staticProducts.json"), "[]");
        Directory.CreateDirectory(Path.Combine(root, "Resources", "Sound"));
        File.WriteAllText(Path.Combine(root, "Resources", "Sound", "soundConfig.json"), "{\"sounds\":[]}");
        Engine.AddResourcesRoot(root);
        Strings.init(new CachableResourceLoader("assetsJobsStrings.xml", "config/assetsJobsStrings", null));
        ProductManager.Init();
        new GameObject("sound").AddComponent<SoundManager>();
    }

    // a template whose arrays are empty and whose parts are blank, as the JSON reader would leave them for "[]"
    static object Blank(Type type, int depth)
    {
        // Recurses only into public class-typed fields that have a parameterless constructor and
        // are not strings. Depth stops it below three levels, where such fields stay null, so
        // types that contain themselves still end.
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
        // With no stored attempts, the first read gives the first level.
        PlayerPrefs.DeleteKey("attempts 12");

        // Each read of lvlAI counts an attempt, so four reads climb Level_1 to Level_4 and leave
        // the counter at 5.
        var levels = Enumerable.Range(0, 4).Select(_ => AILevel.instance.lvlAI).ToArray();
        Assert.Equal(new[] { LevelAI.Level_1, LevelAI.Level_2, LevelAI.Level_3, LevelAI.Level_4 }, levels);
        Assert.Equal(5, PlayerPrefs.GetInt("attempts 12"));
        // A fifth read keeps the level within 1..4 and the counter at 5.
        Assert.InRange((int)AILevel.instance.lvlAI, 1, 4);
        Assert.Equal(5, PlayerPrefs.GetInt("attempts 12"));
        // Cleared again so later tests start from a first try.
        PlayerPrefs.DeleteKey("attempts 12");

        Profile.instance.GameType = BattlefieldType.Raid;
        Profile.instance.currentRaidDificult = (int)RaidDifficulty.Normal;
        // In a Normal raid the level is Level_4, whatever the attempts.
        Assert.Equal(LevelAI.Level_4, AILevel.instance.lvlAI);
        // Put back for the other tests that share the profile.
        Profile.instance.GameType = BattlefieldType.Pve;
    }

    [Fact]
    public void TimeSlotPanelCountsDownInHoursAndOffersTheSpeedUpProduct()
    {
        var panel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GUI/AssetsJobs/TimeSlotPanel"))).GetComponent<TimeSlotPanel>();
        int started = 0;
        panel.OnSlotStartTime = () => started++;
        // One frame runs before the panel is set up.
        Engine.RunFrame();

        panel.setCooldownCost(50);
        // 3725 s is 1 h, 2 min, 5 s, which the pattern written above formats as "1h 02m 05s".
        panel.setTimeSlot(new TimeSlot("assetsJobs", 3725));
        Assert.Equal(1, started);
        Assert.Equal("1h 02m 05s", panel.upgradeTime.text);
        Assert.True(ProductManager.instance.ContainsProduct("speedup: " + new ResourceCount(ResourceKind.Runes, 50)));

        // A second slot does not call OnSlotStartTime again, so started stays 1.
        panel.setTimeSlot(new TimeSlot("assetsJobsShort", 5));
        Assert.Equal(1, started);
    }

    [Fact]
    public void ResourceIndicatorShowsTheProfilesCountAndFollowsItsChanges()
    {
        Profile.instance.SetResource(ResourceKind.Runes, 123);
        var indicator = new GameObject("runes").AddComponent<ResourceIndicator>();
        indicator.text = new GameObject("count").AddComponent<UnityEngine.UI.Text>();

        indicator.init(ResourceKind.Runes);
        Assert.Equal("123", indicator.text.text);
        Engine.RunFrame();
        // No frame runs between the change and the check, so the indicator updates as the profile
        // changes, not on its next frame.
        Profile.instance.AddResource(ResourceKind.Runes, 5);
        Assert.Equal("128", indicator.text.text);
        // Destroyed and a frame run, so the indicator no longer follows the shared profile in
        // later tests.
        UnityEngine.Object.Destroy(indicator.gameObject);
        Engine.RunFrame();
    }

    [Fact]
    public void PuzzleRewardFillsWithProgressAndCanBeTakenOnlyWhenComplete()
    {
        // the prefab's receive button is an image with a button
        Engine.AddBuilder("GUI/AssetsJobs/AchievePuzzleRewards", go => {
            go.transform.Find("receiveProgressButton").gameObject.AddComponent<UnityEngine.UI.Image>().gameObject.AddComponent<UnityEngine.UI.Button>();
        });
        var rewards = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GUI/AssetsJobs/AchievePuzzleRewards"))).GetComponent<AchievePuzzleRewards>();
        var achieve = new AchieveProfile(new AchieveInfo { quantity = 4, score = 30, reward = new RewardInfo { resources = new RewardInfo.RewardResource[0] } });
        achieve.progress = 3;

        rewards.achieve = achieve;
        var button = rewards.receiveProgressButton;
        // Progress 3 of quantity 4 fills 0.75, and the label shows the score of 30, not the
        // progress.
        Assert.Equal(0.75f, button.GetComponent<UnityEngine.UI.Image>().fillAmount);
        Assert.False(button.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal("30", rewards.progress.text);

        // Completing the achievement makes the button interactable and hides the disabled one.
        achieve.progress = 4;
        achieve.isComplete = true;
        Assert.True(button.GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(rewards.receiveDisabledButton.activeSelf);
    }

    [Fact]
    public void ChestLampsLightFiveSecondsInThenOneASecondAndCompleteASecondAfterTheLast()
    {
        var lamp = new GameObject("lamp").AddComponent<LampButton>();
        lamp.place = LampButtonPlace.Chest;
        lamp.lamps = Enumerable.Range(0, 3).Select(i => new GameObject("lamp" + i)).ToArray();
        float completedAt = -1;
        lamp.OnComplete += () => completedAt = Time.time;
        Engine.RunFrame();

        lamp.StartTimer();
        float start = Time.time;
        var litAt = new float[3];
        // Bounded to 10 s of game time, so a lamp that never completes cannot hang the test.
        while (completedAt < 0 && Time.time - start < 10)
        {
            Engine.RunFrame();
            for (int i = 0; i < 3; i++)
                if (litAt[i] == 0 && lamp.lamps[i].activeSelf) litAt[i] = Time.time - start;
        }
        // Times are rounded to whole seconds: the lamps light at 5, 6 and 7 s, and completion
        // comes at 8 s.
        Assert.Equal(new[] { 5f, 6f, 7f, 8f }, litAt.Append(completedAt - start).Select(t => (float)Math.Round(t)));
    }

    [Fact]
    public void LocalizerWritesItsPrefixedStringsIntoTheLabelsNamedAfterThem()
    {
        var window = new GameObject("window");
        window.AddComponent<SimpleGUILocalizer>().localizationPrefix = "w_";
        var box = new GameObject("box");
        box.transform.SetParent(window.transform, false);
        var labels = new[] { ("title", window), ("title", box), ("other", window) }.Select(l => {
            var text = new GameObject(l.Item1).AddComponent<UnityEngine.UI.Text>();
            text.transform.SetParent(l.Item2.transform, false);
            text.text = "-";
            return text;
        }).ToArray();

        Engine.RunFrame();
        // The prefix "w_" and the label name "title" give "w_title", which reads "Hi" for both the
        // window's label and the nested box's. There is no "w_other" string, so that label keeps
        // "-".
        Assert.Equal(new[] { "Hi", "Hi", "-" }, labels.Select(l => l.text));
    }
}


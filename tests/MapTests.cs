using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The world map's buildings at work, through the host's own calls from the main screen: a raid chosen and played, a reel spin
// and its reward, a boss enslaved, a mine's yield collected, a take-over of a completed level, and the map of the last level.
public class MapTests : System.IDisposable
{
    // Each test leaves the levels as a new player has them (the first unlocked, the others locked) for the tests after it.
    public void Dispose()
    {
        // xUnit creates the class for each test and disposes of it after that test.
        foreach (LevelProfile level in Profile.instance.PvElevels) level.InitState(level == Profile.instance.PvElevels[0] ? AdventureState.Unlocked : AdventureState.Locked);
    }

    // The first map, then its buildings' levels completed (as won battles leave them).
    static void ToMap()
    {
        ToMainScreen();
        Profile.instance.GetLevel(1).state = AdventureState.Unlocked; // the player's episode: the first
        // Levels 1 to 8 are completed after the map opens, so the map button still leads to Map1.
        Tap("ArenaScreen OnMapButtonClick", "Interface/Map1");
        for (int level = 1; level <= 8; level++) Profile.instance.GetLevel(level).state = AdventureState.Completed;
    }

    // What the player owns of a reward: a resource or a sea boost.
    static int Owned(int id) { return ResourceChecker.isSeaBooster(id) ? Profile.instance.GetSeaBoostById(id).count : Profile.instance.GetResource((ResourceKind)id); }

    [Fact]
    public void ReelSpinForADoubloonGivesTheRewardOfTheSlotItStopsOnAndNoneWithoutADoubloon()
    {
        ToMap();
        Tap("Map1/Reel OnButtonClick", "Interface/Map1", "Top/ScrollWindow/ReelWindowContent");
        ReelWindowContent reel = Object.FindObjectOfType<ReelWindowContent>();
        // A snapshot of every slot's reward before the spin.
        var owned = Info.runeReel.ToDictionary(item => item.id, item => Owned(item.id));
        // Exactly one doubloon, so the second tap below finds none.
        Profile.instance.doubloons = 1;
        Host.Program.Send("doublonsButton tap");
        Assert.Equal(0, Profile.instance.doubloons);
        Assert.True(RunUntil(() => reel.rewardItem._data != null, 3000)); // the wheel stops on a slot
        RuneReelInfo reward = reel.rewardItem._data;
        foreach (RuneReelInfo item in Info.runeReel)
            Assert.Equal(owned[item.id] + (item.id == reward.id ? (int)reward.quantity : 0), Owned(item.id));

        Host.Program.RunFrames(300); // the bird and the carriage bring the reward
        // A new snapshot, taken after the delivery, so it is compared only against a second spin.
        owned = Info.runeReel.ToDictionary(item => item.id, item => Owned(item.id));
        Host.Program.Send("doublonsButton tap"); // no doubloon left: the wheel doesn't spin
        Host.Program.RunFrames(600);
        Assert.All(Info.runeReel, item => Assert.Equal(owned[item.id], Owned(item.id)));
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/Map1");
    }

    [Fact]
    public void BossIsEnslavedForItsPriceOnItsTimeSlotAndJoinsTheArmy()
    {
        ToMap();
        Tap("Map1/BossLair OnButtonClick", "Interface/Map1", "Top/ScrollWindow/BossEnslaveWindowContent");
        BossProfile boss = Profile.instance.GetBossByLevelId(7);
        // Chain links are set to exactly the boss's price, so the buy leaves 0.
        Profile.instance.AddResource(ResourceKind.ChainLinks, (int)boss.Data.ChainLinks - Profile.instance.GetResource(ResourceKind.ChainLinks));
        // Ten frames for the window to show the boss before its button is tapped.
        Host.Program.RunFrames(10);
        Host.Program.Send("buyButton tap");
        Assert.Equal(0, Profile.instance.GetResource(ResourceKind.ChainLinks));
        Assert.True(boss.isUpgradeStarted);
        Assert.False(boss.Enslaved);
        // The sleep lets real time pass for the time slot, about ten seconds at most.
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(10); return boss.Enslaved; }, 1000)); // its time slot, of seconds
        Assert.Equal(1, boss.count);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/Map1");
    }

    [Fact]
    public void MineMinesWhileItsLevelIsCompletedAndItsYieldIsCollected()
    {
        ToMap(); // the mine's level completed: it mines (the game's logic), a load on each of its time slots
        MineProfile mine = Profile.instance.GetMineById(8);
        Assert.True(mine.isMiningNow);
        // The sleep lets real time pass until the mine's first load is ready.
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(10); return mine.canCollect; }, 1000));
        Tap("Map1/Mine OnButtonClick", "Interface/Map1", "Top/ScrollWindow/MineWindowContent");
        // Both are read before the tap, since collecting empties mine.collected.
        int gold = Profile.instance.gold, collected = mine.collected;
        Host.Program.Send("collectButton tap");
        Assert.Equal(gold + collected, Profile.instance.gold);
        Assert.Equal(0, mine.collected);
        Assert.True(mine.isMiningNow); // and mines on
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/Map1");
    }

    [Fact]
    public void MapButtonOpensTheLastLevelsMapOnceTheConsoleOpensEveryLevel()
    {
        ToMainScreen();
        // The true argument finds the console even while its window is inactive.
        App.instance.GetComponentInChildren<DeveloperWindow>(true).OnOpenAllClick(); // every level completed: the last is the arena's
        Tap("ArenaScreen OnMapButtonClick", "Interface/Map3");
    }

    [Fact]
    public void RaidChosenAtTheCatapultIsPlayedOnItsMapAndItsBattleEndsBackOnIt()
    {
        ToMap();
        Profile.instance.units[0].selected = true; // an army (the army's selection)
        Tap("Map1/Catapult OnButtonClick", "Interface/Map1", "Top/ScrollWindow/RaidWindowContent");
        RaidDificulityItem target = GameObject.Find("item0").GetComponent<RaidDificulityItem>(); // a raid's map and danger
        Assert.Contains(target.mapId, new[] { 9200, 9220 });
        Assert.Contains(target.difficulty, new[] { 4800, 4801 });

        // The log is taken over the tap, so the check below covers building the raid's map.
        var log = LogOf(lines => Tap("item0/playButton tap", "Interface/MapRaid")); // the raid's map, its levels from the first, each building's road drawn
        Assert.DoesNotContain(log, line => line.Contains("Exception"));
        Assert.Equal(BattlefieldType.Raid, Profile.instance.GameType);
        Assert.Equal(11, Profile.instance.Episode);
        Assert.Equal(target.mapId, Profile.instance.currentRaidMap);
        // The raid's first level has the id of its map plus one.
        Assert.Equal(AdventureState.Unlocked, Profile.instance.GetRaidLevelById(target.mapId + 1).state);

        Host.Program.Send("MapRaid/Raid OnButtonClick"); // its first level's battle
        Assert.Equal(target.mapId + 1, Profile.instance.CurrentLevelId);
        // The battle counts as up once the Game scene is loaded, it is our move and the UICanvas
        // is there.
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(1); return Application.loadedLevelName == "Game" && SessionManager.instance.currentSession?.isMyMove == true && GameObject.Find("UICanvas") != null; }, 3000));
        Host.Program.Send("UICanvas OnExitButtonClick"); // given up: the battle ends, and the raid's map again while the raid lasts
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/MapRaid" }) && Host.Program.Settled, 3000), string.Join(", ", Host.Program.Windows()));
    }

    [Fact]
    public void TakeOverCapturesACompletedLevelWhoseMapWarnsOfItAndWhoseBuildingStartsTheZombieBattle()
    {
        ToMap();
        LevelProfile[] levels = { Profile.instance.GetLevel(9), Profile.instance.GetLevel(10) }; // the first levels of episodes 2 and 3
        foreach (LevelProfile level in levels) level.state = AdventureState.Completed;
        // The last check is set back by Info.raidUpdate hours, so the next check runs at once.
        Profile.instance.gameLogic.lastTakeoverCheckTime = TimeManager.instance.currentTime.AddHours(-Info.raidUpdate); // the check is due
        Assert.True(RunUntil(() => { System.Threading.Thread.Sleep(10); return levels.Any(level => level.state == AdventureState.Captured); }, 300));
        // Exactly one of the two levels is captured.
        LevelProfile captured = levels.Single(level => level.state == AdventureState.Captured); // in the episode the enemies chose
        int episode = Profile.instance.GetEpisodeById(captured.basedata.mapId);

        // Only the button on the map itself is wanted, not one with the same Id elsewhere.
        Object.FindObjectsOfType<MapNavigationButton>().Single(button => button.Id == episode && button.GetComponentInParent<Map>() != null).OnButtonClick(); // the episodes' list
        Assert.True(RunUntil(() => Host.Program.Windows().Contains("Top/WarningZombieWindow"), 600), string.Join(", ", Host.Program.Windows()));
        // The warning comes first, then the episode's map on its own, settled.
        Assert.True(RunUntil(() => Host.Program.Windows().SequenceEqual(new[] { "Interface/Map" + episode }) && Host.Program.Settled, 900), string.Join(", ", Host.Program.Windows()));
        Host.Program.Send("Map" + episode + "/Castle OnButtonClick");
        Assert.Equal(BattlefieldType.Zombie, Profile.instance.GameType);
        Assert.Equal(captured.basedata.id, Profile.instance.CurrentLevelId);
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game", 3000));
    }
}

/*
 * Drives the host from the main screen with taps on named handlers and then checks the profile
 * behind them. A taken chest adds spearmen, writes them into the saved units JSON and starts a
 * restore time slot that blocks a second take. A resource gain completes achievement 120, whose
 * reward of 50 gold can be received only once. The daily reward is added once, after which its
 * time slot lasts 86400 seconds and both the button and a direct TakeDailyReward call add nothing.
 */
using UnityEngine;
using Xunit;
using static HostDriver;

// The chests, the achievements and the daily rewards through the host's own calls, as a player's taps.
public class RewardsTests
{
    [Fact]
    public void ChestOpenedThroughItsItemGivesItsRewardAndCantBeOpenedAgainWhileItRestores()
    {
        ToMainScreen();
        string[] chests = { "Interface/ArenaScreen", "Top/ScrollWindow/ChestsWindowContent" };
        Tap("ArenaScreen OnChestsButtonClick", chests);
        // The chest item is kept so its chest and buttons can be checked after the take.
        ChestsWindowItem item = GameObject.Find("raceChestItem").GetComponent<ChestsWindowItem>(); // the warriors' first chest: spearmen
        Assert.NotNull(GameObject.Find("Item1")); // and its second
        UnitProfile spearmen = Profile.instance.GetUnitById(5001);
        int count = spearmen.count;

        Tap("raceChestItem/takeButton tap", chests);
        Assert.True(spearmen.count > count);
        count = spearmen.count;
        // The units are saved right after the take, and the saved count must equal the live count.
        Assert.Contains("{\"id\":5001,\"av\":1,\"lv\":1,\"cn\":" + spearmen.count, PlayerPrefs.GetString("Profile.units"));
        Assert.False(item.chest.ready); // restoring on its time slot: the progress shows, the take button doesn't
        Assert.NotNull(TimeManager.instance.GetSlot("Chest1.restore"));
        Assert.False(item.takeButton.activeSelf);
        Assert.True(item.progressButton.activeSelf);
        // Tapping again while the chest restores leaves the count unchanged.
        Tap("raceChestItem/takeButton tap", chests);
        Assert.Equal(count, spearmen.count);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void AchievementCompletedByAProfileEventGivesItsRewardOnce()
    {
        ToMainScreen();
        AchieveProfile doubloons = Profile.instance.achievesManager.GetAchieveById(120); // 5 doubloons cashed
        Profile.instance.AddResource(ResourceKind.Doubloons, 5);
        // Adding 5 doubloons is enough to complete it, with no tap needed.
        Assert.True(doubloons.isComplete);
        string[] achievements = { "Interface/ArenaScreen", "Top/ScrollWindow/AchieveWindowContent" };
        Tap("ArenaScreen OnAchieveButtonClick", achievements);
        Tap("PuzzleItem120/button tap", achievements); // its puzzle selected: its rewards show
        Assert.Same(doubloons, Object.FindObjectOfType<AchievePuzzleRewards>().achieve);

        int gold = Profile.instance.gold;
        Tap("puzzleRewards/receiveProgressButton tap", achievements);
        Assert.True(doubloons.isTaken);
        Assert.Equal(gold + 50, Profile.instance.gold);
        // Once the reward is taken, a second tap on the button changes nothing, so gold stays at
        // +50.
        Tap("puzzleRewards/receiveProgressButton tap", achievements); // taken: its button is gone
        Assert.Equal(gold + 50, Profile.instance.gold);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void DailyRewardIsTakenOnceADay()
    {
        ToMainScreen();
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("DailyRewardsButton OnButtonClick", "Interface/City");
        ResourceCount reward = Profile.instance.dailyReward;
        int before = Profile.instance.GetResource(reward.kind);
        Tap("DailyRewardsPanel(Clone)/takeButton tap", "Interface/City");
        Assert.Equal(before + reward.count, Profile.instance.GetResource(reward.kind));
        Assert.False(Profile.instance.canTakeDailyReward);
        Assert.Equal(86400, Profile.instance.dailyRewardsTimeSlot.duration); // the next one in a day

        Tap("DailyRewardsButton OnButtonClick", "Interface/City");
        Assert.False(GameObject.Find("DailyRewardsPanel(Clone)").GetComponent<DailyRewardsPanel>().takeButton.activeSelf);
        // Taking the reward directly, not through the button, also adds nothing.
        Profile.instance.TakeDailyReward();
        Assert.Equal(before + reward.count, Profile.instance.GetResource(reward.kind));
        TapOutside("Interface/City"); // a tap outside closes it
        Assert.False(InfoPanelsManager.instance.IsInfoPanel);
    }
}

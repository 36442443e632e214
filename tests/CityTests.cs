using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The City's buildings at work through the host's own calls, as a player's taps: the tavern's training, the unit's
// upgrade, the forge, the shipyard, the Wall's tower, the settings, and the time slots they run on.
public class CityTests
{
    static readonly string[] Tavern = { "Interface/City", "Top/ScrollWindow/TrainWindowContent" };

    static UnitProfile Unit(int id) { return Profile.instance.GetUnitById(id); }

    // The frames of some seconds of real time (the time slots' clock), until done.
    static bool Within(int seconds, System.Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        return RunUntil(() => done() || clock.Elapsed.TotalSeconds > seconds, int.MaxValue) && done();
    }

    [Fact]
    public void TimeSlotCompletesOnRealTimeAndIsReadBackFromItsSave()
    {
        ToMainScreen();
        TimeSlot slot = TimeManager.instance.AddSlot("city-test", 1);
        Assert.Contains("{\"id\":\"city-test\",\"du\":1", PlayerPrefs.GetString("TimeManager"));
        // the next start reads it back as it was saved
        TimeSlot read = TimeSlot.FromJSONTemplate(LitJson.JsonMapper.ToObject<TimeManager.JSONTemplate>(PlayerPrefs.GetString("TimeManager")).sl.Single(s => s.id == "city-test"));
        read.Stop();
        Assert.Equal((slot.startTime, 1), (read.startTime, read.duration));

        Assert.True(Within(10, () => slot.state == TimeSlotState.Completed));
        Assert.Null(TimeManager.instance.GetSlot("city-test"));
        Assert.NotNull(TimeManager.instance.GetArchiveSlot("city-test"));
        Assert.DoesNotContain("city-test", PlayerPrefs.GetString("TimeManager"));
    }

    [Fact]
    public void TavernTrainsAUnitForGoldToItsEndRefundsACancelAndFinishesForRunes()
    {
        ToMainScreen();
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City/Tavern OnButtonClick", Tavern); // the City's race: the archer (the tavern's unit) and the knight are open
        int gold = Profile.instance.gold, archers = Unit(5002).count;
        Tap("BuyUnitWidget tap", Tavern);
        Assert.Equal(gold - 50, Profile.instance.gold);
        Assert.Contains("\"id\":5002", PlayerPrefs.GetString("TrainProfile"));
        Assert.True(Within(10, () => Unit(5002).count == archers + 1)); // its slot of 5 s
        Assert.Empty(TrainProfile.Instance.TrainingPool);

        Tap("BuyUnitWidget tap", Tavern);
        Tap("BuyUnitWidget tap", Tavern);
        Tap("TrainUnitWidget/CancelTrainButton tap", Tavern); // a short tap cancels one
        Assert.Equal(gold - 100, Profile.instance.gold);
        Assert.Single(TrainProfile.Instance.TrainingPool);

        Tap("BuyUnitWidget tap", Tavern);
        var cancel = GameObject.Find("TrainUnitWidget/CancelTrainButton").GetComponent<UnityEngine.EventSystems.EventTrigger>();
        cancel.OnPointerDown(new UnityEngine.EventSystems.PointerEventData(null)); // a long tap cancels all and refunds each
        Host.Program.RunFrames(45);
        cancel.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(null));
        Assert.Equal(gold - 50, Profile.instance.gold);
        Assert.Empty(TrainProfile.Instance.TrainingPool);

        Tap("BuyUnitWidget tap", Tavern);
        Profile.instance.AddResource(ResourceKind.Runes, 1 - Profile.instance.runes);
        Tap("trainTab OnBuyAllTrainings", Tavern); // finish now: a rune a unit
        Assert.Equal(0, Profile.instance.runes);
        Assert.Equal(archers + 2, Unit(5002).count);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/City");
    }

    [Fact]
    public void UnitHauntUpgradesItsUnitForItsPriceOnItsTimeSlot()
    {
        ToMainScreen();
        Profile.instance.AddResource(ResourceKind.Experience, 100); // the town's level 2: a unit is upgraded up to it
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City/UnitHaunt OnButtonClick", "Interface/City", "Top/ScrollWindow/UpgradeWindowContent"); // the knight
        int gold = Profile.instance.gold;
        Tap("UpgradeWindowContent(Clone)/buyButton tap", "Interface/City", "Top/ScrollWindow/UpgradeWindowContent");
        Assert.Equal(gold - 80, Profile.instance.gold);
        Assert.True(Unit(5003).isUpgradeStarted);
        Assert.True(Within(10, () => Unit(5003).Level == 2));
        Assert.Contains("{\"id\":5003,\"av\":1,\"lv\":2", PlayerPrefs.GetString("Profile.units"));
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/City");
    }

    [Fact]
    public void WallsWindowUpgradesTheTowerForItsPriceAndCloses()
    {
        ToMainScreen();
        Profile p = Profile.instance;
        p.AddResource(ResourceKind.Experience, 100); // the town's level 2: the tower is upgraded up to it
        p.medals = 100;
        string[] wall = { "Interface/City", "Top/WallWindow" };
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City/Wall OnButtonClick", wall);
        Tap("TowerUpgradePanel/buyButton tap", wall); // the tower's level 2 for 100 medals
        Assert.Equal((2, 0), (p.tower.Level, p.medals));
        Assert.Equal("Max level", GameObject.Find("TowerUpgradePanel/buyButton").GetComponent<BuyButton>().text); // the tower's last level
        Tap("WallWindow/closeButton tap", "Interface/City"); // the rolls close and the window goes
        p.tower.Level = 1; // the battles of the tests after this one meet the tower of a new player
    }

    [Fact]
    public void SettingsSwitchTheMusicOffAcrossARestartChangeTheLanguageAndResetTheProfileOnlyOnOk()
    {
        ToMainScreen();
        string[] settings = { "Interface/City", "Top/SettingsWindow" };
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City OnSettingsClick", settings);
        Tap("SettingsWindow MusicPressed", settings);
        Assert.False(SoundManager.instance.isMusicEnabled);

        Tap("SettingsWindow LanguagePressed", settings); // the data's languages: English and Russian
        Tap("Item1 LanguagePressed", settings);
        Assert.Equal("ru", Language.getCurrentLanguageCode());
        TapOutside(settings); // a tap outside closes it
        Tap("SettingsWindow OnClose", "Interface/City");
        Tap("City OnSettingsClick", settings);
        Assert.Equal("Сбросить профиль", GameObject.Find("SettingsWindow/resetProfileLabel").GetComponent<UnityEngine.UI.Text>().text);

        Tap("SettingsWindow OnResetProfile", "Interface/City", "Top/SettingsWindow", "Top/OkCancelDialog"); // it asks first
        Tap("OkCancelDialog OnCancelButtonClick", settings);
        Assert.True(PlayerPrefs.HasKey("Profile.resources"));
        Tap("SettingsWindow OnResetProfile", "Interface/City", "Top/SettingsWindow", "Top/OkCancelDialog");
        Tap("OkCancelDialog OnOkButtonClick", "Interface/City");
        Assert.False(PlayerPrefs.HasKey("Profile.resources"));
        Assert.Equal("en-us", Language.getCurrentLanguageCode());

        // the next start: a new player's profile, the music still off
        StartIn(Engine.DataFolder);
        Tutorial.instance.SkipAll(); // the tests after this one play past the tutorial
        Host.Program.Send("StartLogin OnPlayButtonClick");
        Assert.True(Within(30, () => Host.Program.Windows().SequenceEqual(new[] { "Interface/ArenaScreen" }) && Host.Program.Settled));
        Assert.True(PlayerPrefs.HasKey("Profile.resources"));
        Assert.False(SoundManager.instance.isMusicEnabled);
        SoundManager.instance.enableMusic(true);
    }

    [Fact]
    public void TreasuryForgesAnItemFromAScrollRefinesItWithAParameterLockedAndEnhancesItsLevel()
    {
        ToMainScreen();
        Profile p = Profile.instance;
        p.AddResource(ResourceKind.BlueWeaponScrolls, 1 - p.GetResource(ResourceKind.BlueWeaponScrolls));
        p.AddResource(ResourceKind.BlueArmorScrolls, -p.GetResource(ResourceKind.BlueArmorScrolls));
        p.AddResource(ResourceKind.Experience, 100); // the town's level 2: an item is enhanced up to it
        p.items.Clear();
        string[] forge = { "Interface/City", "Top/ScrollWindow/ForgeWindowContent" };
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City/Treasury OnButtonClick", forge);
        int metal = p.metal, gems = p.blueGems, teeth = p.teeth, gold = p.gold;
        Tap("forgingTabLeft/itemObject OnButtonClick", forge); // the blue weapon scroll: a weapon (the sword or the staff)
        Tap("forgingTabLeft OnForgeButtonClick", forge);
        Assert.Equal((metal - 50, gems - 2, 0), (p.metal, p.blueGems, p.GetResource(ResourceKind.BlueWeaponScrolls)));
        ItemProfile sword = Assert.Single(p.items);
        Assert.Equal(ItemKind.Weapon, sword.info.kind);
        Assert.Equal(new[] { 1f, 2f }, Info.itemSecondParams.Select(param => param.critChance)); // the data's (`ip`) crit chances that its parameters draw

        Assert.True(RunUntil(() => GameObject.Find("button2/NavigationButton") != null, 300));
        Tap("button2/NavigationButton Press", forge); // the refinement of the list's item, its two parameters
        ItemProfile.ItemSecondParam locked = sword.secondParams[0];
        var lockedParam = (locked.kind, locked.value);
        Tap("beforeParamObject OnButtonClick", forge);
        Tap("ForgeRefinementTab OnRefineButtonClick", forge);
        Assert.Equal((metal - 80, teeth - (int)locked.holdPrice), (p.metal, p.teeth));
        Tap("ForgeRefinementTab OnSaveButtonClick", forge);
        Assert.Equal(teeth - (int)locked.holdPrice, p.teeth); // the lock was paid at the refinement, not again at the save
        Assert.Equal(2, sword.secondParams.Count);
        Assert.Equal(lockedParam, (sword.secondParams[0].kind, sword.secondParams[0].value));

        Tap("button1/NavigationButton Press", forge); // the enhance of its level
        Tap("ForgeEnhanceTab/buyButton tap", forge);
        Assert.Equal((2, gold - 50), (sword.level, p.gold));
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/City");
    }

    [Fact]
    public void ShipyardBuildsTheShipFromItsPartsShowsItsTicketsAndUpgradesAPart()
    {
        ToMainScreen();
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        Tap("City/Shipyard OnButtonClick", "Interface/ShipYard");
        Assert.NotNull(GameObject.Find("ShipYard/bodyParent/Body(Clone)/BalistaRoot/Ballista(Clone)"));
        Assert.Equal(Profile.instance.seaTickets.ToString(), GameObject.Find("ShipYard/label").GetComponent<UnityEngine.UI.Text>().text);

        int gold = Profile.instance.gold, ballista = Profile.instance.shipYard.GetAbilityLevel(8100);
        Tap("BallistaItem/buyButton tap", "Interface/ShipYard"); // the ballista's next level (dock 8100) for 100 gold
        Assert.Equal((ballista + 1, gold - 100), (Profile.instance.shipYard.GetAbilityLevel(8100), Profile.instance.gold));
        Assert.Contains("{\"id\":8100,\"lv\":" + (ballista + 1) + "}", PlayerPrefs.GetString("Profile.sea"));
        Tap("ShipYard ExitToCity", "Interface/City");
    }
}

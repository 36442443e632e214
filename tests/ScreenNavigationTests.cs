using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The ways between the screens through the host's own calls, as a player's taps: the main screen to the City and to the
// Map and back, a scroll window opened over a screen and closed back to it.
public class ScreenNavigationTests
{
    [Fact]
    public void MainScreenGoesToTheCityAndToTheMapOfThePlayersEpisodeAndBack()
    {
        ToMainScreen();

        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        // The City is on episode 6. The map switches to the player's episode, 1, and going back
        // returns to 6.
        Assert.Equal(6, Profile.instance.Episode);
        Assert.NotNull(GameObject.Find("City/Tavern"));
        Tap("City OnArenaButtonClick", "Interface/ArenaScreen");

        Tap("ArenaScreen OnMapButtonClick", "Interface/Map1"); // a new player's first level is on the first map
        Assert.Equal(1, Profile.instance.Episode);
        // The first map holds eight buildings, one for each level set complete in the map test.
        Assert.Equal(8, GameObject.FindObjectOfType<Map>().buildings.Length);
        Tap("Map1 OnBackClick", "Interface/ArenaScreen");
        Assert.Equal(6, Profile.instance.Episode);
    }

    [Fact]
    public void ScrollWindowOpensOneAtATimeOverTheScreenLeadsToAnotherByItsNavigationAndClosesBackToIt()
    {
        ToMainScreen();

        Tap("ArenaScreen OnStoreButtonClick", "Interface/ArenaScreen", "Top/ScrollWindow/StoreWindowContentWithPages");
        // A second scroll window is refused with null while one is open.
        Assert.Null(App.instance.windowManager.PushScrollWindow("ChestsWindowContent"));
        // the store's closing is cut, twisted or rolled up by chance: each way closes it
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
        Assert.Null(ScrollWindow.instance);

        // a content's navigation leads to another content: the army's heroes button closes it and opens the heroes
        Tap("ArenaScreen OnAssaultButtonClick", "Interface/ArenaScreen", "Top/ScrollWindow/AssaultWindowContent");
        // Waits up to 300 frames, since the buttons appear one after another.
        Assert.True(RunUntil(() => GameObject.Find("button3/NavigationButton") != null, 300)); // the buttons show one after another
        Tap("button3/NavigationButton Press", "Interface/ArenaScreen", "Top/ScrollWindow/HeroesWindowContent");
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void CityBuildingsOpenWhatTheirSelectionOpens()
    {
        ToMainScreen();
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");

        foreach (var (building, content) in new[] { ("Tavern", "TrainWindowContent"), ("Treasury", "ForgeWindowContent"), ("UnitHaunt", "UpgradeWindowContent") })
        {
            Tap("City/" + building + " OnButtonClick", "Interface/City", "Top/ScrollWindow/" + content);
            Tap("ScrollWindow/closeButton OnMouseDown", "Interface/City");
        }
        Tap("City/Shipyard OnButtonClick", "Interface/ShipYard");
        Tap("ShipYard ExitToCity", "Interface/City");
        Tap("City/Wall OnButtonClick", "Interface/City", "Top/WallWindow");

        // Sent bare, not by Tap: it leaves for the Game scene, which RunUntil waits for.
        Host.Program.Send("City/Strike OnButtonClick"); // the strike's level, the first, in a battle
        Assert.Equal(1, Profile.instance.CurrentLevelId);
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game", 600));
    }

    [Fact]
    public void MapBuildingsOpenWhatTheirSelectionOpensOnceTheirLevelsAreCompletedAndStrikeThemBefore()
    {
        ToMainScreen();
        Tap("ArenaScreen OnMapButtonClick", "Interface/Map1");

        // The buildings open their windows only once their levels are complete.
        for (int level = 1; level <= 8; level++) Profile.instance.GetLevel(level).state = AdventureState.Completed; // as won battles leave them
        foreach (var (building, content) in new[] { ("Castle", "HeroesWindowContent"), ("Portal", "AssaultWindowContent"), ("Catapult", "RaidWindowContent"),
            ("Reel", "ReelWindowContent"), ("BossLair", "BossEnslaveWindowContent"), ("Mine", "MineWindowContent") })
        {
            Tap("Map1/" + building + " OnButtonClick", "Interface/Map1", "Top/ScrollWindow/" + content);
            Tap("ScrollWindow/closeButton OnMouseDown", "Interface/Map1");
        }
        // The Arena opens a window of its own under Root while the map stays.
        Tap("Map1/Arena OnButtonClick", "Root/ArenaWindow", "Interface/Map1");
        Tap("ArenaWindow OnCityButton", "Interface/Map1");

        // With level 2 back to Unlocked, the Portal starts that level's battle instead of opening
        // its window.
        Profile.instance.GetLevel(2).state = AdventureState.Unlocked;
        Host.Program.Send("Map1/Portal OnButtonClick");
        Assert.Equal(2, Profile.instance.CurrentLevelId);
        Assert.True(RunUntil(() => Application.loadedLevelName == "Game", 600));
    }
}

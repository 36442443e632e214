using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The army window through the host's own calls, as a player's taps: the units chosen, AutoFill, the way to the map, a
// unit's info panel, the hint of a battle with no units.
public class ArmyTests
{
    [Fact]
    public void ArmyWindowChoosesUnitsByTapAndAutoFillTakesTheBossTheUnitsAndAHeroThenGoesToTheMap()
    {
        ToMainScreen();
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        BossProfile boss = Profile.instance.bosses[0];
        boss.Enslaved = true; // as the boss lair leaves it: in the army
        string[] army = { "Interface/City", "Top/ScrollWindow/AssaultWindowContent" };
        Tap("City OnAssaultButtonClick", army);
        AssaultWindowUnitsContent units = Object.FindObjectOfType<AssaultWindowUnitsContent>();
        UnitProfile spearmen = Profile.instance.GetUnitById(5001);
        Assert.Equal(new BaseUnitProfile[] { spearmen }, units.selectedUnits); // a new player's spearmen
        Tap("selectedUnitItemObject tap", army); // taken out
        Assert.Empty(units.selectedUnits);
        Tap("unitItemObject tap", army); // the strongest first: the spearmen again
        Assert.Equal(new BaseUnitProfile[] { spearmen }, units.selectedUnits);

        // The hero is cleared so AutoFill has to pick one.
        Object.FindObjectOfType<AssaultWindowContent>().selectedHero = null;
        Tap("AssaultWindowContent(Clone) OnAutoButtonClick", army);
        Assert.Equal(new BaseUnitProfile[] { spearmen, boss }, units.selectedUnits);
        Assert.Same(Profile.instance.heroes[0], Object.FindObjectOfType<AssaultWindowContent>().selectedHero);

        // The navigation button appears only after some frames, so the test waits for it.
        Assert.True(RunUntil(() => GameObject.Find("button0/NavigationButton") != null, 300));
        Tap("button0/NavigationButton Press", "Interface/Map1"); // the battle: the map of the player's episode
        // Profile.instance is shared by the tests, so the boss is put back as it was found.
        boss.Enslaved = false;
        boss.selected = false;
    }

    [Fact]
    public void UnitHeldInTheArmyShowsItsInfoPanelUntilThePointerIsReleased()
    {
        ToMainScreen();
        string[] army = { "Interface/ArenaScreen", "Top/ScrollWindow/AssaultWindowContent" };
        Tap("ArenaScreen OnAssaultButtonClick", army);
        Tap("selectedUnitItemObject press", army); // held past the hold time: the spearmen's panel
        Assert.Same(Profile.instance.GetUnitById(5001), GameObject.Find("UnitInfoPanel(Clone)").GetComponent<UnitInfoPanel>().unit);
        Assert.Equal("Spearman", GameObject.Find("UnitInfoPanel(Clone)/title").GetComponent<UnityEngine.UI.Text>().text);
        TapOutside(army); // the pointer's release closes it
        Assert.False(InfoPanelsManager.instance.IsInfoPanel);
        Assert.Null(GameObject.Find("UnitInfoPanel(Clone)"));
        // Closes the army window, back to the arena screen.
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void BattleButtonWithNoUnitChosenShowsItsHintUntilItsButtonHidesIt()
    {
        ToMainScreen();
        Tap("ArenaScreen OnCityButtonClick", "Interface/City");
        string[] army = { "Interface/City", "Top/ScrollWindow/AssaultWindowContent" };
        Tap("City OnAssaultButtonClick", army);
        Tap("selectedUnitItemObject tap", army); // the spearmen taken out: no unit chosen
        Assert.True(RunUntil(() => GameObject.Find("button0/NavigationButton") != null, 300));
        // With no unit chosen, the battle press stays on the army window and shows the hint.
        Tap("button0/NavigationButton Press", army);
        Assert.NotNull(GameObject.Find("MapWithoutUnitsHintCloud"));
        Tap("App/button tap", army);
        Assert.True(RunUntil(() => GameObject.Find("MapWithoutUnitsHintCloud") == null, 300));
        // The spearmen go back into the army so later tests find it as this one did.
        Tap("unitItemObject tap", army); // chosen again
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/City");
    }
}

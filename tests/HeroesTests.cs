/*
 * Each test goes from the main screen through the assault window to the heroes window, taps
 * through the host's lines, and checks both the live Profile and the JSON the profile saves under
 * the PlayerPrefs key Profile.heroes. Profile state carries over from test to test, so each test
 * first adds or removes the heroes, items or resources it relies on. Each test then closes the
 * window back to the arena screen.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static HostDriver;

// The heroes window through the host's own calls, as a player's taps: the hall's hire, the items' equipping, the skills'
// upgrade and the expel.
public class HeroesTests
{
    /// <summary>
    /// These are the windows that must be open, in the order Host.Program.Windows lists them, once
    /// the heroes window has settled.
    /// </summary>
    static readonly string[] Heroes = { "Interface/ArenaScreen", "Top/ScrollWindow/HeroesWindowContent" };

    static void ToHeroesWindow()
    {
        // Tap waits for exactly the windows given, so the assault window has to open before its
        // third navigation button can lead to the heroes window.
        Tap("ArenaScreen OnAssaultButtonClick", "Interface/ArenaScreen", "Top/ScrollWindow/AssaultWindowContent");
        Tap("button3/NavigationButton Press", Heroes);
    }

    [Fact]
    public void HallHiresTheCalledHeroForTheCallsPrice()
    {
        ToMainScreen();
        // Hero 2 is removed first so that the hire below has to add it back.
        if (Profile.instance.GetHeroById(2) is HeroProfile hired) Profile.instance.RemoveHero(hired); // the hero that blue tomes call (the only one)
        if (Profile.instance.heroes.Count == 0) Profile.instance.AddHero(Info.GetHeroById(1)); // a new player's (with none the window opens on the hall)
        ToHeroesWindow();
        Tap("button2/NavigationButton Press", Heroes);
        int tomes = Profile.instance.GetResource(ResourceKind.BlueTomes);
        // The call with blue tomes takes one tome, and only afterwards does hireBtn hire the
        // called hero.
        Tap("heroCallBlueTomes/buyButton tap", Heroes);
        Assert.Equal(tomes - 1, Profile.instance.GetResource(ResourceKind.BlueTomes));
        Tap("hireBtn tap", Heroes);
        Assert.Contains(Profile.instance.heroes, hero => hero.info.id == 2);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void ItemTappedIsWornByTheSelectedHeroAndTheDollsPartTakesItOff()
    {
        ToMainScreen();
        // Every item is owned before the window opens, so the selected hero's kind has a weapon to
        // wear.
        foreach (ItemInfo info in Info.items) if (Profile.instance.items.All(item => item.info != info)) Profile.instance.AddItem(info); // as the forge makes them
        ToHeroesWindow();
        HeroProfile hero = Object.FindObjectOfType<HeroesItemsTab>().selectedHero;
        ItemProfile sword = Profile.instance.items.First(item => item.info.kind == ItemKind.Weapon && item.info.heroKind == hero.info.kind);
        Tap("HeroesWindowItemsTab(Clone)/itemObject tap", Heroes); // the first of the hero's kind: its weapon
        Assert.Equal(sword, hero.weaponItem);
        Assert.True(sword.isUsed);
        // The saved profile must hold the sword's instance id under wi as soon as the tap is done.
        Assert.Contains("\"wi\":" + sword.instanceId, PlayerPrefs.GetString("Profile.heroes"));
        Tap("HeroWarrior(Clone)/weapon tap", Heroes); // the doll's weapon
        Assert.Null(hero.weaponItem);
        Assert.False(sword.isUsed);
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void ExpelShutterOpenedExpelsTheSelectedHero()
    {
        ToMainScreen();
        // At least two heroes are needed, so that another one is left to be selected after the
        // expel.
        if (Profile.instance.heroes.Count < 2) Profile.instance.AddHero(Info.GetHeroById(2)); // as the hall hires it
        ToHeroesWindow();
        HeroProfile hero = Object.FindObjectOfType<HeroesItemsTab>().selectedHero;
        Tap("HeroesWindowItemsTab(Clone)/expelShutter OnOpenButtonClick", Heroes);
        Assert.True(GameObject.Find("HeroesWindowItemsTab(Clone)/expelShutter/content") != null); // the expel button's panel
        Tap("HeroesWindowItemsTab(Clone)/expelShutter OnExpelButtonClick", Heroes);
        Assert.DoesNotContain(hero, Profile.instance.heroes);
        string saved = PlayerPrefs.GetString("Profile.heroes");
        // Only the part from the hr key onward is searched, so the id appearing earlier in the
        // saved string doesn't count.
        Assert.DoesNotContain("{\"id\":" + hero.info.id + ",", saved.Substring(saved.IndexOf("\"hr\":")));
        Assert.NotNull(Object.FindObjectOfType<HeroesItemsTab>().selectedHero); // the other one
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void DeadHerosCooldownIsSpedUpForItsRunes()
    {
        ToMainScreen();
        if (Profile.instance.heroes.Count == 0) Profile.instance.AddHero(Info.GetHeroById(1));
        ToHeroesWindow();
        HeroProfile hero = GameObject.Find("HeroesWindowItemsTab(Clone)/heroItemObject").GetComponent<HeroesHeroItem>().hero;
        hero.Kill(); // as a lost battle leaves it: its cooldown runs
        Profile.instance.SetResource(ResourceKind.Runes, 1000);
        // Send is used here without Tap, and the five frames let the cooldown panel show its price
        // text before that text is read.
        Host.Program.Send("HeroesWindowItemsTab(Clone)/heroItemObject tap"); // its cooldown panel
        Host.Program.RunFrames(5);
        int cost = int.Parse(Object.FindObjectOfType<HeroCooldownPanel>().speedUpCost.text);
        Host.Program.Send("HeroCooldownPanel(Clone) OnSpeedUpButtonClick");
        Assert.True(hero.canInvite);
        Assert.Equal(1000 - cost, Profile.instance.GetResource(ResourceKind.Runes));
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }

    [Fact]
    public void SkillsUpgradeButtonRaisesTheSelectedHerosSkillForItsPrice()
    {
        ToMainScreen();
        HeroProfile hero = Profile.instance.GetHeroById(2) ?? Profile.instance.AddHero(Info.GetHeroById(2)); // as the hall hires it
        // Adds the difference so that exactly 10 medals are owned: with 3 it adds 7, with 15 it
        // adds -5.
        Profile.instance.AddResource(ResourceKind.Medals, 10 - Profile.instance.GetResource(ResourceKind.Medals));
        ToHeroesWindow();
        Tap("button1/NavigationButton Press", Heroes);
        // The list item showing this hero is found through its object name, so the tap selects
        // hero 2 wherever it sits in the list.
        Tap(Object.FindObjectsOfType<HeroesHeroItem>().First(item => item.hero == hero).name + " tap", Heroes);
        Tap("skillItemObject/upgradeButton tap", Heroes); // its shield, level 2 for 10 medals
        // One upgrade raises ability 5 to level 2 and uses up all 10 medals, and the saved
        // profile's ls list then shows that level.
        Assert.Equal(2, hero.getAbility(5).level);
        Assert.Equal(0, Profile.instance.GetResource(ResourceKind.Medals));
        Assert.Contains("\"ls\":[2]", PlayerPrefs.GetString("Profile.heroes"));
        Tap("ScrollWindow/closeButton OnMouseDown", "Interface/ArenaScreen");
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using taltalia.abilities;
using taltalia.abilities.events;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// More jobs of the client's other folders: the rules and widgets of the tavern, battle units, mines, chip theft, the developer
// console, the rate-us hint, the timer widget and gzip archives.
public class OtherFoldersRulesAndWidgetsTests
{
    // a tavern's capacity per level, and no upgrade past its last level
    [Fact]
    public void TavernCapacityGrowsWithItsLevelUntilTheLastOne()
    {
        var tavern = new TavernInfo { Id = 1 };
        tavern.Upgrades.Add(new TavernUpgradeInfo { Level = 1, Capacity = 5, Price = 10 });
        tavern.Upgrades.Add(new TavernUpgradeInfo { Level = 2, Capacity = 8, Price = 20 });
        Info.taverns = new[] { tavern };
        var profile = new TavernProfile();
        var upgraded = new List<RaceKind>();
        profile.OnTavernUpgradet += upgraded.Add;

        Assert.Equal(5, profile.GetCapacity(RaceKind.Warriors));
        Assert.Equal(3, profile.GetUpgradeDeltaValue(RaceKind.Warriors));
        Assert.True(profile.CanUpgrade(RaceKind.Warriors));

        profile.UpgradeLevel(RaceKind.Warriors);
        Assert.Equal(8, profile.GetCapacity(RaceKind.Warriors));
        Assert.Equal(0, profile.GetUpgradeDeltaValue(RaceKind.Warriors));
        Assert.False(profile.CanUpgrade(RaceKind.Warriors));
        Assert.Equal(new[] { RaceKind.Warriors }, upgraded);
    }

    // a battle unit takes damage (less what its hit handler absorbs), dies at zero, and ignores stale server health
    [Fact]
    public void UnitTakesDamageDiesAtZeroAndIgnoresStaleHealth()
    {
        var unit = new GameObject("unit").AddComponent<BaseUnit>();
        BaseUnit dead = null;
        unit.OnUnitDeath += u => dead = u;
        unit.configureHp(100, 100);

        unit.TakeDamage(30);
        Assert.Equal(70f, unit.Health);
        unit.onTakeHit = () => 0.5f;
        unit.TakeDamage(20);
        Assert.Equal(60f, unit.Health);

        unit.setHealthChecked(2, 50);
        unit.setHealthChecked(1, 90);
        Assert.Equal(50f, unit.Health);
        Assert.Null(dead);

        unit.onTakeHit = null;
        unit.TakeDamage(80);
        Assert.Same(unit, dead);

        var killed = new List<AbilityEvent> { new AbilityEvent { Targets = new List<UnitStatus> { new UnitStatus { ID = 4, HP = 10 }, new UnitStatus { ID = 5, HP = 0 } } } };
        Assert.True(AbilityExecutor.isUnitKilledInAbilities(5, killed));
        Assert.False(AbilityExecutor.isUnitKilledInAbilities(4, killed));
    }

    // The player's profile as App makes it (Profile.init with a running TimeManager), on static data with one tower level
    static Profile NewProfile()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "other-folders-profile-" + Guid.NewGuid().ToString("N"));
        foreach (var f in typeof(Info).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
            if (f.FieldType.IsArray)
                f.SetValue(null, Array.CreateInstance(f.FieldType.GetElementType(), 0));
        Info.towerUpgrades = new[] { new TowerUpgradeInfo { id = 1, level = 1 } };
        OtherFoldersJobsTests.NetConfigPrefab();
        if (TimeManager.instance == null)
            TimeManager.init(new GameObject("TimeManager").AddComponent<TimeManager>());
        Profile.init();
        return Profile.instance;
    }

    // a mine's collected output goes into the profile's resources and the mine starts working again
    [Fact]
    public void CollectingAMineAddsItsOutputAndStartsMiningAgain()
    {
        var profile = NewProfile();
        var mine = new MineProfile(3, new MineInfo { resourceKind = ResourceKind.Gold,
            upgrades = new[] { new MineInfo.MineUpgrade { level = 1, time = 60, quantity = 2, capacity = 10 } } }, ResourceKind.Gold);
        int gold = profile.gold;
        mine.collected = 5;

        mine.collect();
        Assert.Equal(gold + 5, profile.gold);
        Assert.Equal(0, mine.collected);
        Assert.True(mine.isMiningNow);
        mine.stopMining();
    }

    // a theft takes the whole chips of its chance and the rest as a chance, never more than the player has
    [Fact]
    public void ChipTheftTakesWholeChipsAndNoMoreThanThePlayerHas()
    {
        NewProfile();
        var player = new GameObject("player").AddComponent<Player>();
        player.blueCount = player.greenCount = player.purpleCount = 5;

        var stolen = player.ChipsSteal(200);
        Assert.Equal(2, stolen.blue + stolen.green + stolen.purple);
        Assert.Equal((5 - stolen.blue, 5 - stolen.green, 5 - stolen.purple), (player.blueCount, player.greenCount, player.purpleCount));

        player.blueCount = 1;
        player.greenCount = player.purpleCount = 0;
        stolen = player.ChipsSteal(300);
        Assert.Equal((1, 0, 0), (stolen.blue, stolen.green, stolen.purple));
        Assert.Equal(0, player.blueCount);
    }

    static void Tap(float x, float y)
    {
        Engine.SetPointer(new Vector3(x, y, 0), true);
        Engine.RunFrame();
        Engine.SetPointer(new Vector3(x, y, 0), false);
        Engine.RunFrame();
    }

    [Fact]
    public void RayFromPointToPointHitsTheColliderBetweenThem()
    {
        var box = new GameObject("box", typeof(BoxCollider2D));
        box.transform.position = new Vector3(5, 3, 0);
        Collider2D hit = null;
        RaycastManager.instance.Raycast(new Vector2(3, 3), new Vector2(5, 3), null, null, true, (collider, data) => hit = collider);
        Engine.RunFrame();
        UnityEngine.Object.Destroy(box);
        Assert.Same(box.GetComponent<Collider2D>(), hit);
    }

    // the secret corner taps L,L,L,R,R,L,L,R,R,R show the developer console; a wrong tap starts again
    [Fact]
    public void SecretCornerTapsShowTheDeveloperConsole()
    {
        var console = new GameObject("DeveloperWindow");
        console.SetActive(false);
        var activator = new GameObject("activator").AddComponent<DeveloperButtonActivator>();
        activator.objectToActivate = console;
        DeveloperButtonActivator.isActivated = false;
        Engine.RunFrame();

        float top = Screen.height - 10, left = 10, right = Screen.width - 10;
        Action<string> taps = code => { foreach (char c in code) Tap(c == 'L' ? left : right, top); };

        taps("LLLRRLL");
        Tap(Screen.width / 2, Screen.height / 2);
        taps("RRR");
        Assert.False(console.activeSelf);

        taps("LLLRRLLRRR");
        Assert.True(console.activeSelf);
        Assert.True(DeveloperButtonActivator.isActivated);
        UnityEngine.Object.Destroy(activator.gameObject);
        Engine.RunFrame();
    }

    // the rate-us hint is offered on every third launch, never again after "don't show again"
    [Fact]
    public void RateUsHintComesEveryThirdLaunchUntilTurnedOff()
    {
        Engine.DataFolder = Path.Combine(Path.GetTempPath(), "other-folders-rate-" + Guid.NewGuid().ToString("N"));
        foreach (string part in new[] { "GUI/Hints/RateUsHintCloud", "GUI/Hints/HintCharacter1", "GUI/Hints/HintCharacter2" })
            Engine.AddComponents(part, part.EndsWith("Cloud") ? typeof(HintCloud) : typeof(HintCharacter));
        // the hint overlay as a prefab placeholder carries it (its fade, button and container filled in)
        var hint = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GUI/Hint")).GetComponent<Hint>();
        Func<bool> launchAndAsk = () =>
        {
            RateUsController.instance = null;
            new GameObject("RateUs").AddComponent<RateUsController>().ShowHint();
            bool shown = hint.container.Find("RateUsHintCloud") != null;
            UnityEngine.Object.Destroy(hint.gameObject);
            Engine.RunFrame();
            hint = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("GUI/Hint")).GetComponent<Hint>();
            return shown;
        };

        Assert.Equal(new[] { false, false, true, false, false }, Enumerable.Range(0, 5).Select(_ => launchAndAsk()).ToArray());
        RateUsController.instance.DontShowAgain();
        Assert.False(launchAndAsk());
    }

    // the timer widget writes the time left as minutes and seconds, and the fast-finish price
    [Fact]
    public void TimerWidgetShowsMinutesSecondsAndPrice()
    {
        var go = new GameObject("timer");
        var timer = go.AddComponent<TimerWidget>();
        timer.TimeLabel = new GameObject("time").AddComponent<Text>();
        timer.PriceLabel = new GameObject("price").AddComponent<Text>();

        timer.Init(() => 125, () => 30);
        timer.LateUpdate();
        Assert.Equal(("2m 5s", "30"), (timer.TimeLabel.text, timer.PriceLabel.text));
    }

    // a gzip archive is unpacked to the same bytes
    [Fact]
    public void GzipArchiveIsUnpackedToTheSameBytes()
    {
        FileIO.init();
        string dir = Path.Combine(Path.GetTempPath(), "gzip-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        byte[] data = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
        string gz = Path.Combine(dir, "a.gz"), output = Path.Combine(dir, "a.bin");
        using (var file = File.Create(gz))
        using (var zip = new GZipStream(file, CompressionMode.Compress))
            zip.Write(data, 0, data.Length);

        Assert.True(GZIP.decompressArchive(gz, output));
        Assert.Equal(data, File.ReadAllBytes(output));
        Assert.False(GZIP.decompressArchive(output, Path.Combine(dir, "b.bin")));
    }
}

/*
 * Tests for a set of game services: a JSON round trip into tutorial enemy info, copying a resource
 * into a cache folder, MD5 hashing, millisecond ticks, XML path lookup, event dispatch, delayed
 * functors, hero cooldowns, count formatting and sorting-order shifts. Most tests build their own
 * objects. The resource test changes static settings (Engine.DataFolder and a resources root), and
 * the functor and cooldown tests both go through the shared HOFunctorMgr.Instance.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void JsonRoundTripOfStaticInfoTemplateKeepsItsValues()
    {
        var template = new StaticInfoTemplate
        {
            te = new[] { new StaticInfoTemplate.TutorialEnemyTemplate { id = 3, lv = 2, u1id = 101, u1lv = 1, u1qn = 4 } }
        };

        // FromTemplate turns the flat u1id and u1qn fields into the first unit's ID (101) and
        // Count (4).
        var back = Json.ToObject<StaticInfoTemplate>(Json.ToJson(template, true));
        var enemy = TutorialEnemyInfo.FromTemplate(back.te[0]);

        Assert.Equal(3, enemy.id);
        Assert.Equal(2, enemy.level);
        Assert.Single(enemy.units);
        Assert.Equal(101, enemy.units[0].ID);
        Assert.Equal(4, enemy.units[0].Count);
        // The untyped ToObject result can be indexed by key, and its value cast to string.
        Assert.Equal("https://cms", (string)Json.ToObject("{\"static\":\"https://cms\"}")["static"]);
    }

    [Fact]
    public void CachedResourceIsCopiedFromResourcesIntoTheCacheFolder()
    {
        // A GUID-named temp folder keeps runs from sharing or clobbering files.
        string root = Path.Combine(Path.GetTempPath(), "services-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "Resources", "config"));
        File.WriteAllText(Path.Combine(root, "Resources", "config", "servicesTest.json"), "{\"a\":1}");
        Engine.DataFolder = Path.Combine(root, "data");
        Engine.AddResourcesRoot(root);
        // The data folder and resources root are set before FileIO.init is called.
        FileIO.init();

        // The resource path is given without its .json extension and is relative to the Resources
        // folder created above.
        var loader = new CachableResourceLoader("servicesTest.json", "config/servicesTest", text => null);
        string content = loader.getResourceContent();

        string cached = Utils.GetCachedAssetsPath("servicesTest.json");
        // The cached copy lands under Application.temporaryCachePath, not under the data folder.
        Assert.Equal(Path.Combine(Application.temporaryCachePath, "servicesTest.json"), cached);
        Assert.Equal("{\"a\":1}", content);
        Assert.Equal(content, File.ReadAllText(cached));
        // The cached file hash is the MD5 of the copied text.
        Assert.Equal(HashUtil.md5HexDigest(content), loader.getCachedFileHash());
        Assert.Equal("file://" + cached, Utils.GetCachedAssetsPathForWWW("servicesTest.json"));
    }

    [Fact]
    public void HashUtilGivesTheMd5OfTheUtf8Text()
    {
        // The expected value is the standard MD5 test vector for "abc".
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashUtil.md5HexDigest("abc"));
    }

    [Fact]
    public void TicksCountMillisecondsForward()
    {
        int start = Ticks.ticks();
        Thread.Sleep(60);
        int elapsed = Ticks.ticks() - start;
        // The 55 ms floor allows for coarse timer steps, and the 5000 ms ceiling allows for slow
        // machines.
        Assert.InRange(elapsed, 55, 5000);
    }

    [Fact]
    public void XmlNodeReadsAnAttributeByPath()
    {
        // The path selects the timestamp element and then its time attribute.
        XMLNode node = new XMLParser().Parse("<timestamp time=\"1500000000000\"><x/></timestamp>");
        Assert.Equal("1500000000000", node.GetValue("timestamp>0>@time"));
    }

    [Fact]
    public void DispatcherCallsTheListenersOfTheEventWithItsData()
    {
        var dispatcher = new EventDispatcherBase();
        object got = null;
        int plain = 0;
        Action<CEvent> withData = e => got = e.data;
        Action without = () => plain++;
        dispatcher.addEventListener(FBEngine.FBEvents.Login, withData);
        dispatcher.addEventListener(FBEngine.FBEvents.Login, without);
        dispatcher.addEventListener(FBEngine.FBEvents.Logout, without);

        // Only the two Login listeners fire, so the Logout registration does not add to plain.
        dispatcher.dispatchEvent(FBEngine.FBEvents.Login, "user");
        Assert.Equal("user", got);
        Assert.Equal(1, plain);

        dispatcher.removeEventListener(FBEngine.FBEvents.Login, without);
        // With no data argument, the event's data is null, and the removed listener leaves plain
        // at 1.
        dispatcher.dispatchEvent(FBEngine.FBEvents.Login);
        Assert.Null(got);
        Assert.Equal(1, plain);
    }

    [Fact]
    public void FunctorRunsOnceItsDelayHasPassedAndAgainIfItAsksTo()
    {
        int runs = 0;
        // Trace: after 0.6 s the 1 s delay has not passed. At 1.2 s the functor runs and returns
        // 0.5, which schedules it again. At the next 0.6 s it runs a second time and returns 0, so
        // the 5 s step runs nothing.
        HOFunctorMgr.Instance.AddFunctor(1f, arg => ++runs == 1 ? 0.5f : 0f);

        HOFunctorMgr.Instance.ProcessFunctors(0.6f);
        Assert.Equal(0, runs);
        HOFunctorMgr.Instance.ProcessFunctors(0.6f);
        Assert.Equal(1, runs);
        HOFunctorMgr.Instance.ProcessFunctors(0.6f);
        Assert.Equal(2, runs);
        HOFunctorMgr.Instance.ProcessFunctors(5f);
        Assert.Equal(2, runs);
    }

    [Fact]
    public void HerosAbilityUsedByTheBotIsUsableAgainOnceItsCooldownHasPassed()
    {
        var abilities = new HeroAbilities { trapCD = 1f };
        abilities.StartCooldown(abilities.trapCD, () => abilities.isTrapAbilityCanUse = true);
        // Processing exactly the cooldown length is enough for the callback to run.
        HOFunctorMgr.Instance.ProcessFunctors(1f);
        Assert.True(abilities.isTrapAbilityCanUse);
    }

    [Fact]
    public void CountsAreWrittenInGroupsOfThreeDigits()
    {
        // Thousands are separated by spaces, and values below 1000 are left as they are.
        Assert.Equal("950", Utils.formatCountText(950));
        Assert.Equal("12 500", Utils.formatCountText(12500));
        Assert.Equal("1 000 000", Utils.formatCountText(1000000));
    }

    [Fact]
    public void SortingOrderIsShiftedFromTheOrderTheRendererWasMadeWith()
    {
        var unit = new GameObject("unit");
        var body = new GameObject("body");
        body.transform.SetParent(unit.transform, false);
        var renderer = body.AddComponent<SpriteRenderer>();
        renderer.sortingOrder = 5;
        var adjuster = unit.AddComponent<SortingOrderAdjuster>();

        // The shift applies to the renderer's first order of 5: 5 + 10 gives 15, and then 5 − 16
        // gives −11, not 15 − 16.
        adjuster.value = 10;
        adjuster.Adjust();
        Assert.Equal(15, renderer.sortingOrder);
        adjuster.value = -16;
        adjuster.Adjust();
        Assert.Equal(-11, renderer.sortingOrder);
    }
}

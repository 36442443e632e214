using System.Collections.Generic;
using System.Linq;
using Xunit;
using Xunit.Abstractions;

// The tests share the engine stand-in's frame loop and the game's singletons, so they run one class at a time
// in a fixed order: by name, and the classes driven through the host (which loads scenes over the others' objects) last.
[assembly: TestCollectionOrderer("TestClassOrder", "Tests")]

public class TestClassOrder : ITestCollectionOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> testCollections)
    {
        // A host-driven class left off this list runs among the first group, before the classes
        // driven through the host.
        string[] hostDriven = { nameof(HostStartTests), nameof(BattleTests), nameof(ScreenNavigationTests), nameof(StoreTests), nameof(RewardsTests),
            nameof(SocialTests), nameof(ArmyTests), nameof(ConsoleTests), nameof(CityTests), nameof(HeroesTests), nameof(MapTests), nameof(AbilityTests), nameof(TutorialTests) };
        // false sorts before true, so the unlisted classes run first. Contains is a substring test
        // on the display name, and names sort ordinally within each group.
        return testCollections.OrderBy(c => hostDriven.Any(c.DisplayName.Contains)).ThenBy(c => c.DisplayName, System.StringComparer.Ordinal);
    }
}

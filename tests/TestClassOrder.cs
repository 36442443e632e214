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
        return testCollections.OrderBy(c => c.DisplayName.Contains(nameof(HostStartTests)) || c.DisplayName.Contains(nameof(BattleTests)) || c.DisplayName.Contains(nameof(ScreenNavigationTests))
            || c.DisplayName.Contains(nameof(StoreTests)) || c.DisplayName.Contains(nameof(RewardsTests))
            || c.DisplayName.Contains(nameof(SocialTests))
            || c.DisplayName.Contains(nameof(ArmyTests))
            || c.DisplayName.Contains(nameof(ConsoleTests)) || c.DisplayName.Contains(nameof(CityTests))).ThenBy(c => c.DisplayName, System.StringComparer.Ordinal);
    }
}

/*
 * Checks shared game-model logic without an engine host: wallet limits, collection twists, the
 * arithmetic of arena unit effects, parsing of ability parameters, server config read with
 * Newtonsoft.Json, and BeardUtil helpers. The ability parsers are non-public instance methods of
 * AbilityLogic, so the Parse helper calls them by reflection on a concrete subclass.
 */
using System.Collections.Generic;
using System.Reflection;
using ixdatra.model.abilities;
using ixdatra.model.abilities.heroes;
using Newtonsoft.Json;
using taltalia.abilities;
using taltalia.abilities.logic;
using taltalia.cms.server;
using taltalia.enums;
using taltalia.model;
using taltalia.model.collections;
using taltalia.model.holder;
using taltalia.tools;
using Xunit;

public class SharedModelTests
{
    [Fact]
    public void WalletAddClampsAtIntMaxAndStealTakesWhatIsThere()
    {
        var wallet = new SharedWallet();
        wallet.Add(ChipKind.Red, 5);
        // Adding int.MaxValue on top of 5 would overflow, so Add stops at int.MaxValue instead of
        // wrapping to a negative value.
        wallet.Add(ChipKind.Red, int.MaxValue);
        Assert.Equal(int.MaxValue, wallet.GetCount(ChipKind.Red));
        Assert.Equal(10, wallet.Steal(ChipKind.Red, 10));
        Assert.Equal(int.MaxValue - 10, wallet.GetCount(ChipKind.Red));

        wallet.Add(ChipKind.Blue, 3);
        // Steal returns what it actually took: only 3 of the 8 asked for, which leaves nothing. A
        // kind that was never added gives 0.
        Assert.Equal(3, wallet.Steal(ChipKind.Blue, 8));
        Assert.False(wallet.IsEnought(ChipKind.Blue, 1));
        Assert.Equal(0, wallet.Steal(ChipKind.Green, 1));
    }

    [Fact]
    public void CollectionTwistRotatesItemsAndWrapsAround()
    {
        var collection = new SharedCollection { Size = 5, Items = new List<SharedCollectionItem>() };
        for (int i = 1; i <= 5; i++) collection.Items.Add(new SharedCollectionItem { Index = i, ID = 100 + i });
        // One twist moves each item down one index: index 1 now holds the old index 2 (102), and
        // index 5 wraps to the old index 1 (101).
        collection.DoTwist();
        Assert.Equal(102, collection.Get(1).ID);
        Assert.Equal(101, collection.Get(5).ID);
        for (int i = 0; i < 4; i++) collection.DoTwist();
        // After Size twists (five here) Diff is back to 0.
        Assert.Equal(0, collection.Diff);

        var empty = new SharedCollection { Size = 0, Items = new List<SharedCollectionItem>() };
        // Get on an empty collection returns null and does not throw.
        Assert.Null(empty.Get(1));
    }

    [Fact]
    public void ArenaUnitEffectsScaleDamageArmorAndSkillRate()
    {
        var unit = new SharedArenaUnit { Attack = 10, Armor = 10 };
        Assert.Equal(10, unit.GetAttackDamage());
        // Each multiplier adds its fraction: damage 10 × 1.5 = 15, armor 10 × 1.2 = 12, and a
        // skill rate of 50 × 1.1 = 55.
        unit.AddEffect(new SharedAbilityEffect { DamageMul = .5, ArmorMul = .2, ChanceMul = .1 });
        Assert.Equal(15, unit.GetAttackDamage(), 6);
        Assert.Equal(12, unit.GetArmor(), 6);
        Assert.Equal(55, unit.GetSuccessSkillRate(50));
        // The asserts fit dividing the 15 by 1 + 0.5, which gives back 10.
        unit.AddEffect(new SharedAbilityEffect { DamageDiv = .5 });
        Assert.Equal(10, unit.GetAttackDamage(), 6);
        Assert.Equal(0, new SharedArenaUnit { Armor = 0 }.GetArmor());
    }

    [Fact]
    public void AbilityParametersAreParsedByTheLogicBase()
    {
        // The dictionary holds raw string parameters; CD "30" becomes CooldownSec 30.
        var rage = new Rage(7, 50, new Dictionary<string, string> { { "CD", "30" }, { "StackMax", "3" } });
        Assert.Equal(7, rage.ID);
        Assert.Equal(30, rage.CooldownSec);

        // HeroStealChips is only a concrete instance on which to call the parsers it inherits.
        AbilityLogic logic = new HeroStealChips(8, 0, new Dictionary<string, string> { { "Chips", "Red,Bomb" } });
        Assert.Equal(new List<ChipKind> { ChipKind.Red, ChipKind.Bomb }, Parse<List<ChipKind>>(logic, "ParseChipKindList", "Red,Bomb"));
        // A four-digit string splits into two pairs: 5025 gives Count 50 and Rate 25. A two-digit
        // string gives only the Rate, and Count stays 0.
        var rate = Parse<RateHolder>(logic, "ParseRateHolder", "5025");
        Assert.Equal(25, rate.Rate);
        Assert.Equal(50, rate.Count);
        Assert.Equal(0, Parse<RateHolder>(logic, "ParseRateHolder", "25").Count);
        // Percents are divided by 100. A range splits at the dash, and a single value serves as
        // both min and max.
        Assert.Equal(new[] { 0.1, 0.2 }, Parse<double[]>(logic, "ParseDoubleMinMaxPercent", "10%-20%"));
        Assert.Equal(new[] { 0.3, 0.3 }, Parse<double[]>(logic, "ParseDoubleMinMaxPercent", "30%"));
        Assert.Equal(new List<int> { 4, 5 }, Parse<List<int>>(logic, "ParseIntList", "4,5"));
    }

    static T Parse<T>(AbilityLogic logic, string parser, string value)
    {
        // GetMethod searches only non-public instance methods declared on AbilityLogic. An
        // exception thrown inside a parser arrives wrapped in TargetInvocationException.
        return (T)typeof(AbilityLogic).GetMethod(parser, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(logic, new object[] { value });
    }

    [Fact]
    public void ServerConfigReadsFromJson()
    {
        var data = JsonConvert.DeserializeObject<CMSServerData>(
            "{\"Config\":{\"ArenaRoundDurationSec\":30},\"Heroes\":[{\"ID\":5,\"AbilityUpsRestrictions\":{\"7\":2}}]," +
            "\"Units\":[{\"ID\":1,\"SummonCosts\":{\"Red\":3},\"Upgrade\":[{\"Level\":1,\"HP\":10,\"Attack\":2,\"ID\":99}]}]}");
        Assert.Equal(30, data.Config.ArenaRoundDurationSec);
        // With restriction 7→2, the call with 2 and ability 7 passes, 1 fails, and ability 8,
        // which is not in the map, fails.
        Assert.True(data.Heroes[0].IsAbleToUse(2, 7, 1));
        Assert.False(data.Heroes[0].IsAbleToUse(1, 7, 1));
        Assert.False(data.Heroes[0].IsAbleToUse(9, 8, 1));
        Assert.Equal(10, data.Units[0].GetUpgrade(1).HP);
        // ID reads 0 although the JSON gives 99, so deserialization does not fill that property.
        Assert.Equal(0, data.Units[0].GetUpgrade(1).ID);
        // Dictionary keys given as enum names deserialize into ChipKind values.
        Assert.Equal(3, data.Units[0].SummonCosts[ChipKind.Red]);
    }

    [Fact]
    public void BeardUtilParsesReversesAndShuffles()
    {
        Assert.Equal(12.5, BeardUtil.ParseInvariantDouble("12.5", 0));
        // A comma is accepted as the decimal separator, and input that cannot be parsed returns
        // the given fallback.
        Assert.Equal(12.5, BeardUtil.ParseInvariantDouble("12,5", 0));
        Assert.Equal(-3.5, BeardUtil.ParseInvariantDouble("-3.5", 0));
        Assert.Equal(9, BeardUtil.ParseInvariantDouble("abc", 9));
        Assert.Equal("cba", BeardUtil.Reverse("abc"));

        var list = new List<int> { 1, 2, 3, 4, 5 };
        // The list is sorted after the shuffle, so the check is that shuffling keeps the same
        // elements, not any particular order.
        list.Shuffle();
        list.Sort();
        Assert.Equal(new List<int> { 1, 2, 3, 4, 5 }, list);
    }
}

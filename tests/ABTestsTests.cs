/*
 * Tests ABTests.Init, which reads lenient single-quoted JSON config strings. They check how each
 * test's enabled flag, default_values, cohort weights and the drawn test group type set ABTests'
 * static fields. They also check which variants are logged as FB.events entries. Every test relies
 * on GameTest having cleared the events, set test_group_type to 0 and the price multiplier to 1.
 */
using System.Linq;
using Facebook.Unity;
using Xunit;

public class ABTestsTests : GameTest
{
    /// <summary>
    /// Three enabled tests, each with an old variant (value 0) and a new variant (value 1), all at
    /// cohort 1. The fragment has no outer braces so tests can splice it into a config object.
    /// </summary>
    const string ThreeTests = "'ab_test_header': { 'enabled': true, 'old_header': { 'cohort': 1, 'header': 0 }, 'new_header': { 'cohort': 1, 'header': 1 } }, "
        + "'ab_test_tutorial': { 'enabled': true, 'old_tutorial': { 'cohort': 1, 'tutorial': 0 }, 'new_tutorial': { 'cohort': 1, 'tutorial': 1 } }, "
        + "'ab_test_boosters_redesign': { 'enabled': true, 'boosters_design_old': { 'cohort': 1, 'boosters_design': 0 }, 'boosters_design_new': { 'cohort': 1, 'boosters_design': 1 } }";

    /// <summary>
    /// Test group whose all_group variant (cohort 1) sets group_type 1; normal_group has cohort 0.
    /// </summary>
    const string AllGroup = "'ab_test_test_group': { 'enabled': true, 'normal_group': { 'cohort': 0, 'group_type': 0 }, 'all_group': { 'cohort': 1, 'group_type': 1 } }";

    [Fact]
    public void SwitchedOffTestTakesItsDefaultAndSwitchedOnTestKeepsItsCohort()
    {
        // The package test is switched off, so its default cooldown of 30 is expected to apply.
        // The picker test is on, and its only variant yields true.
        ABTests.Init("{ 'default_values': { 'ab_test_mysterious_package': { 'default_mysterious_package_cooldown_0_means_disabled': 30 }, "
            + "'ab_test_planter_color_picker': { 'default_planter_color_picker': false } }, 'ab_test_mysterious_package': { 'enabled': false }, "
            + "'ab_test_planter_color_picker': { 'enabled': true, 'planter_color_picker_on': { 'cohort': 1, 'planter_color_picker': true } } }");

        Assert.False(ABTests.mysterious_package_enabled);
        Assert.Equal(30, ABTests.mysterious_package_cooldown);
        Assert.True(ABTests.planter_color_picker_active);
    }

    [Fact]
    public void WithoutDefaultValuesASwitchedOffTestKeepsItsValue()
    {
        // Preset value shows that Init leaves the field untouched when a switched-off test has no
        // default.
        ABTests.mysterious_package_cooldown = 7;
        ABTests.Init("{ 'ab_test_mysterious_package': { 'enabled': false } }");

        Assert.False(ABTests.mysterious_package_enabled);
        Assert.Equal(7, ABTests.mysterious_package_cooldown);
    }

    [Fact]
    public void TestGroupTypeOneDrawsExactlyOneEnabledTest()
    {
        ABTests.Init("{ " + AllGroup + ", " + ThreeTests + " }");

        Assert.Equal(1, ABTests.test_group_type);
        // The first event is expected to be the group's own assignment, keyed by its test name.
        Assert.Equal(new[] { "ab_test_test_group" }, FB.events[0].parameters.Keys);
        // Skip(1) drops that group event; Assert.Single then fails unless exactly one of the three
        // tests logged a variant.
        var drawn = Assert.Single(FB.events.Skip(1));
        Assert.Contains(drawn.parameters.Keys.Single(), new[] { "ab_test_header", "ab_test_tutorial", "ab_test_boosters_redesign" });
    }

    [Fact]
    public void OtherTestGroupTypesForceEveryEnabledTestToItsNewVariantOnce()
    {
        string config = "{ " + ThreeTests + ", 'ab_test_daily_rewards': { 'enabled': true, 'none': { 'cohort': 1, 'daily_rewards_type': 0 } } }";
        ABTests.Init(config);

        // With test_group_type left at 0, each enabled test logs one event whose single value is
        // its new variant name, in config order.
        Assert.Equal(new object[] { "new_header", "new_tutorial", "boosters_design_new" }, FB.events.Select(e => e.parameters.Values.Single()));
        Assert.Equal(1, ABTests.game_header_type);
        // Daily rewards lacks its variants: switched off, nothing logged.
        Assert.False(ABTests.daily_rewards_enabled);

        // Running Init again with the same config adds no events, so the count stays at three.
        ABTests.Init(config);
        Assert.Equal(3, FB.events.Count);
    }

    [Fact]
    public void GameBalancingCohortMultipliesEveryPrice()
    {
        // AllGroup makes the group type 1; 'hard' is the only cohort-1 balancing variant and is
        // expected to be chosen.
        ABTests.Init("{ " + AllGroup + ", 'ab_test_game_balancing': { 'enabled': true, 'easy': { 'cohort': 0, 'upgrades_prices_multiplyer': 0.5 }, "
            + "'normal': { 'cohort': 0, 'upgrades_prices_multiplyer': 1 }, 'hard': { 'cohort': 1, 'upgrades_prices_multiplyer': 2 } } }");

        Assert.Equal("hard", ABTests.game_balancing_name);
        Assert.Equal(59, PlantData.GetPrice(0, 0));
    }
}

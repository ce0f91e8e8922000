/*
 * Holds the remote A/B test settings and pushes them into the static ABTests fields that the rest
 * of the game reads. UpdateDefaults copies each test's enabled flag and, for a disabled test,
 * swaps in the fallback from default_values. RandomizeTracking runs at most once while
 * LogEvents.trackRandomize stays set. It gathers the enabled tests and then either lets one
 * randomly chosen test pick its tracking or forces every enabled test to its new variant,
 * depending on ABTests.test_group_type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Base for every per-test item, so the tests can be collected in one list and called alike. Both
/// methods are empty here, so a test type that overrides neither does nothing when
/// RandomizeTracking or ForceToNew reaches it.
/// </summary>
public class ABTests_Data_Item
{
    /// <summary>
    /// Called on at most one randomly chosen enabled test, and on the test group item, from
    /// ABTests_Data.RandomizeTracking.
    /// </summary>
    public virtual void RandomizeTracking()
    {

    }

    /// <summary>
    /// Called on every enabled test when ABTests.test_group_type is not 1.
    /// </summary>
    public virtual void ForceToNew()
    {

    }
}

public class ABTests_Data
{
    /// <summary>
    /// Fallback values, read only by UpdateDefaults when a test's enabled flag is false. If this is
    /// null, a disabled test keeps whatever value its ABTests field already holds.
    /// </summary>
    public ABTests_DefaultValues default_values;

    /// <summary>
    /// One item per test. Any of them may be null, and each method here skips a null test entirely.
    /// </summary>
    public ABTests_GameBalancing ab_test_game_balancing;
    public ABTests_Banner ab_test_banner;
    public ABTests_Header ab_test_header;
    public ABTests_HighlightLongPress ab_test_highlight_long_press;
    public ABTests_OfflineEarnings ab_test_offline_earnings_design;
    public ABTests_PlantingTimerSkip ab_test_planting_timer_skip;
    public ABTests_Tutorial ab_test_tutorial;
    public ABTests_BoosterCooldown ab_test_reset_booster_cooldown;
    public ABTests_MysteriousPackage ab_test_mysterious_package;
    public ABTests_BackgroundAnimation ab_test_background_animation;
    public ABTests_BoostersRedesign ab_test_boosters_redesign;
    public ABTests_PlanterColorPicker ab_test_planter_color_picker;
    /// <summary>
    /// Not written to ABTests by UpdateDefaults. It is only used to run its own RandomizeTracking
    /// first.
    /// </summary>
    public ABTests_TestGroup ab_test_test_group;
    public ABTests_Shop ab_test_shop;
    public ABTests_DailyRewards ab_test_daily_rewards;

    /// <summary>
    /// Each block follows one pattern. The enabled flag is always copied when the test is present.
    /// The test's value is reset from default_values only when the flag is false. When the flag is
    /// true, the ABTests value is left for other code to set.
    /// </summary>
    public void UpdateDefaults()
    {
        if (ab_test_game_balancing != null)
        {
            ABTests.game_balancing_enabled = ab_test_game_balancing.enabled;
            if (!ABTests.game_balancing_enabled)
            {
                // The fallback comes from the same test type held inside default_values, read
                // through its default_* member rather than from this object.
                if (default_values != null) ABTests.game_balancing_upgrades_prices_multiplyer = default_values.ab_test_game_balancing.default_upgrades_prices_multiplyer;
            }
        }

        if (ab_test_banner != null)
        {
            ABTests.game_banner_enabled = ab_test_banner.enabled;
            if (!ABTests.game_banner_enabled)
            {
                if (default_values != null) ABTests.game_banner_active = default_values.ab_test_banner.default_banner;
            }
        }

        if (ab_test_header != null)
        {
            ABTests.game_header_enabled = ab_test_header.enabled;
            if (!ABTests.game_header_enabled)
            {
                if (default_values != null) ABTests.game_header_type = default_values.ab_test_header.default_header;
            }
        }

        if (ab_test_highlight_long_press != null)
        {
            ABTests.highlightLongPress_enabled = ab_test_highlight_long_press.enabled;
            if (!ABTests.highlightLongPress_enabled)
            {
                if (default_values != null) ABTests.highlightLongPress_active = default_values.ab_test_highlight_long_press.default_highlight_long_press;
            }
        }

        if (ab_test_offline_earnings_design != null)
        {
            ABTests.offline_earnings_enabled = ab_test_offline_earnings_design.enabled;
            if (!ABTests.offline_earnings_enabled)
            {
                if (default_values != null) ABTests.offline_earnings_type = default_values.ab_test_offline_earnings_design.default_offline_earnings_design;
            }
        }

        if (ab_test_planting_timer_skip != null)
        {
            ABTests.planting_timer_skip_enabled = ab_test_planting_timer_skip.enabled;
            if (!ABTests.planting_timer_skip_enabled)
            {
                if (default_values != null) ABTests.planting_timer_skip_multiplyer = default_values.ab_test_planting_timer_skip.default_plant_now_timer_multiplyer;
            }
        }

        if (ab_test_tutorial != null)
        {
            ABTests.tutorial_enabled = ab_test_tutorial.enabled;
            if (!ABTests.tutorial_enabled)
            {
                if (default_values != null) ABTests.tutorial_type = default_values.ab_test_tutorial.default_tutorial;
            }
        }

        if (ab_test_reset_booster_cooldown != null)
        {
            ABTests.reset_booster_cooldown_enabled = ab_test_reset_booster_cooldown.enabled;
            if (!ABTests.reset_booster_cooldown_enabled)
            {
                if (default_values != null) ABTests.reset_booster_cooldown_time_in_sec = default_values.ab_test_reset_booster_cooldown.default_reset_booster_cooldown_in_seconds;
            }
        }

        if (ab_test_mysterious_package != null)
        {
            ABTests.mysterious_package_enabled = ab_test_mysterious_package.enabled;
            if (!ABTests.mysterious_package_enabled)
            {
                // Judging by the member name, a cooldown of 0 here turns the mysterious package
                // off rather than giving it no wait.
                if (default_values != null) ABTests.mysterious_package_cooldown = default_values.ab_test_mysterious_package.default_mysterious_package_cooldown_0_means_disabled;
            }
        }

        if (ab_test_background_animation != null)
        {
            ABTests.background_animation_enabled = ab_test_background_animation.enabled;
            if (!ABTests.background_animation_enabled)
            {
                if (default_values != null) ABTests.background_animation_active = default_values.ab_test_background_animation.default_background_animation;
            }
        }

        if (ab_test_boosters_redesign != null)
        {
            ABTests.boosters_redesign_enabled = ab_test_boosters_redesign.enabled;
            if (!ABTests.boosters_redesign_enabled)
            {
                if (default_values != null) ABTests.boosters_redesign_type = default_values.ab_test_boosters_redesign.default_boosters_design;
            }
        }

        if (ab_test_planter_color_picker != null)
        {
            ABTests.planter_color_picker_enabled = ab_test_planter_color_picker.enabled;
            if (!ABTests.planter_color_picker_enabled)
            {
                if (default_values != null) ABTests.planter_color_picker_active = default_values.ab_test_planter_color_picker.default_planter_color_picker;
            }
        }

        if (ab_test_shop != null)
        {
            ABTests.shop_enabled = ab_test_shop.enabled;
            if (!ABTests.shop_enabled)
            {
                if (default_values != null) ABTests.shop_type = default_values.ab_test_shop.default_shop_type;
            }
        }

        if (ab_test_daily_rewards != null)
        {
            ABTests.daily_rewards_enabled = ab_test_daily_rewards.enabled;
            if (!ABTests.daily_rewards_enabled)
            {
                if (default_values != null) ABTests.daily_rewards_type = default_values.ab_test_daily_rewards.default_daily_rewards_type;
            }
        }
    }

    /// <summary>
    /// The flag is set before any work, so a second call returns at once even if this run finds no
    /// enabled tests.
    /// </summary>
    public void RandomizeTracking()
    {
        if (LogEvents.trackRandomize) return;
        LogEvents.trackRandomize = true;

        // Runs before the list is built and before ABTests.test_group_type is read below. It is
        // also kept out of the list, so it is never the randomly picked test or forced to new.
        if (ab_test_test_group != null && ab_test_test_group.enabled)
        {
            ab_test_test_group.RandomizeTracking();
        }

        // Only tests that are both present and enabled go in, in the order of the field
        // declarations.
        List<ABTests_Data_Item> i_list = new List<ABTests_Data_Item>();

        if (ab_test_game_balancing != null && ab_test_game_balancing.enabled) i_list.Add(ab_test_game_balancing);
        if (ab_test_banner != null && ab_test_banner.enabled) i_list.Add(ab_test_banner);
        if (ab_test_header != null && ab_test_header.enabled) i_list.Add(ab_test_header);
        if (ab_test_highlight_long_press != null && ab_test_highlight_long_press.enabled) i_list.Add(ab_test_highlight_long_press);
        if (ab_test_offline_earnings_design != null && ab_test_offline_earnings_design.enabled) i_list.Add(ab_test_offline_earnings_design);
        if (ab_test_planting_timer_skip != null && ab_test_planting_timer_skip.enabled) i_list.Add(ab_test_planting_timer_skip);
        if (ab_test_tutorial != null && ab_test_tutorial.enabled) i_list.Add(ab_test_tutorial);
        if (ab_test_reset_booster_cooldown != null && ab_test_reset_booster_cooldown.enabled) i_list.Add(ab_test_reset_booster_cooldown);
        if (ab_test_mysterious_package != null && ab_test_mysterious_package.enabled) i_list.Add(ab_test_mysterious_package);
        if (ab_test_background_animation != null && ab_test_background_animation.enabled) i_list.Add(ab_test_background_animation);
        if (ab_test_boosters_redesign != null && ab_test_boosters_redesign.enabled) i_list.Add(ab_test_boosters_redesign);
        if (ab_test_planter_color_picker != null && ab_test_planter_color_picker.enabled) i_list.Add(ab_test_planter_color_picker);
        if (ab_test_shop != null && ab_test_shop.enabled) i_list.Add(ab_test_shop);
        if (ab_test_daily_rewards != null && ab_test_daily_rewards.enabled) i_list.Add(ab_test_daily_rewards);

        // With no enabled tests, nothing more happens, but the once-only flag above stays set.
        if (i_list.Count > 0)
        {
            // Group type 1 touches exactly one test. Any other value forces all enabled tests to
            // their new variant.
            if (ABTests.test_group_type == 1)
            {
                // The integer overload of Range excludes its upper bound. With three enabled tests
                // it returns 0, 1 or 2, each equally likely, so the index never runs past the
                // list.
                i_list[UnityEngine.Random.Range(0, i_list.Count)].RandomizeTracking();
            }
            else
            {
                foreach (ABTests_Data_Item data in i_list)
                {
                    data.ForceToNew();
                }
            }
        }
    }
}

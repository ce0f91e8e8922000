/*
 * Reads A/B test settings from JSON into serializable test classes and puts the player into one
 * variant of each test. Each test class holds weighted variants. Its RandomizeTracking draws a
 * float over the sum of the cohort weights. It copies the chosen variant's name and value into the
 * shared static fields of ABTests, then logs the name to Facebook under the event
 * "JoinPanel_ABTtest". ForceToNew, where a test defines it, skips the draw and always takes that
 * test's second declared variant. ABTests.Init deserializes the JSON, then calls UpdateDefaults
 * and RandomizeTracking in that order.
 */
using System;
using System.Collections.Generic;
using Facebook.Unity;
using Newtonsoft.Json;
using Random = UnityEngine.Random;

/// <summary>
/// A test with a high-cooldown and a low-cooldown variant. If either variant is missing from the
/// JSON, the shared flag reset_booster_cooldown_enabled is set to false and no draw or event
/// happens.
/// </summary>
[Serializable]
public class ABTests_BoosterCooldown : ABTests_Data_Item { public bool enabled; public float default_reset_booster_cooldown_in_seconds; public ABTests_BoosterCooldownData reset_booster_high_cooldown, reset_booster_low_cooldown;
    /// <summary>
    /// The float form of Random.Range includes both ends, so with cohorts 20 and 80 it draws from 0
    /// to 100, and any value up to 20 gives the high cooldown, about 20% of players. If both
    /// cohorts are 0, the draw is 0, which passes the &lt;= test, so the high variant always wins.
    /// </summary>
    public override void RandomizeTracking () { if (reset_booster_high_cooldown == null || reset_booster_low_cooldown == null) { ABTests.reset_booster_cooldown_enabled = false; return; } float random = Random.Range (0, reset_booster_high_cooldown.cohort + reset_booster_low_cooldown.cohort); if (random <= reset_booster_high_cooldown.cohort) { ABTests.reset_booster_cooldown_name = "reset_booster_high_cooldown"; ABTests.reset_booster_cooldown_time_in_sec = reset_booster_high_cooldown.reset_booster_cooldown_in_seconds; } else { ABTests.reset_booster_cooldown_name = "reset_booster_low_cooldown"; ABTests.reset_booster_cooldown_time_in_sec = reset_booster_low_cooldown.reset_booster_cooldown_in_seconds; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_reset_booster_cooldown", ABTests.reset_booster_cooldown_name }, });
    }
    /// <summary>
    /// Puts the player in the low-cooldown variant with no draw, but still logs the same event and
    /// parameter as a random draw, so a forced player looks like a drawn one in the logs.
    /// </summary>
    public override void ForceToNew () { if (reset_booster_low_cooldown == null) { ABTests.reset_booster_cooldown_enabled = false; return; } ABTests.reset_booster_cooldown_name = "reset_booster_low_cooldown"; ABTests.reset_booster_cooldown_time_in_sec = reset_booster_low_cooldown.reset_booster_cooldown_in_seconds; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_reset_booster_cooldown", ABTests.reset_booster_cooldown_name }, });
    }
}
/// <summary>
/// cohort is a relative weight, not a percentage: weights 1 and 3 split players about 25/75, the
/// same as 25 and 75.
/// </summary>
[Serializable]
public class ABTests_BoosterCooldownData { public float cohort; public float reset_booster_cooldown_in_seconds; }
/// <summary>
/// boosters_design is an int code that is copied unchanged into ABTests.boosters_redesign_type.
/// </summary>
[Serializable]
public class ABTests_BoostersRedesignData { public float cohort; public int boosters_design; }
[Serializable]
public class ABTests_BoostersRedesign : ABTests_Data_Item {
    public bool enabled; public int default_boosters_design; public ABTests_BoostersRedesignData boosters_design_old, boosters_design_new;
    public override void RandomizeTracking () {
        // Both variants are needed, because the draw below reads both cohorts, and a field the
        // JSON leaves out stays null.
        if (boosters_design_old == null || boosters_design_new == null) { ABTests.boosters_redesign_enabled = false; return; }
        float random = Random.Range (0, boosters_design_old.cohort + boosters_design_new.cohort);
        // Using <= puts the exact boundary value in the first, "old" variant, so that variant is
        // also taken whenever its weight equals the total.
        if (random <= boosters_design_old.cohort) { ABTests.boosters_redesign_name = "boosters_design_old"; ABTests.boosters_redesign_type = boosters_design_old.boosters_design; }
        else { ABTests.boosters_redesign_name = "boosters_design_new"; ABTests.boosters_redesign_type = boosters_design_new.boosters_design; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_boosters_redesign", ABTests.boosters_redesign_name }, });
    }
    /// <summary>
    /// Only boosters_design_new has to be present here, since the old variant is never read on the
    /// forced path.
    /// </summary>
    public override void ForceToNew () {
        if (boosters_design_new == null) { ABTests.boosters_redesign_enabled = false; return; }
        ABTests.boosters_redesign_name = "boosters_design_new"; ABTests.boosters_redesign_type = boosters_design_new.boosters_design; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_boosters_redesign", ABTests.boosters_redesign_name }, });
    }
}
/// <summary>
/// daily_rewards_type is an int code that is copied unchanged into ABTests.daily_rewards_type.
/// </summary>
[Serializable]
public class ABTests_DailyRewardsData { public float cohort; public int daily_rewards_type; }
[Serializable]
public class ABTests_DailyRewards : ABTests_Data_Item {
    public bool enabled; public int default_daily_rewards_type; public ABTests_DailyRewardsData none, popup;
    public override void RandomizeTracking () {
        if (none == null || popup == null) { ABTests.daily_rewards_enabled = false; return; }
        float random = Random.Range (0, none.cohort + popup.cohort);
        // The integer Random.Range(0, 2) gives 0 or 1, so every arm is split by name into "_1" and
        // "_2" halves of about equal size. Both halves get the same daily_rewards_type, so the
        // suffix only changes the logged name.
        if (random <= none.cohort) { ABTests.daily_rewards_name = "none" + ((Random.Range (0, 2) != 0) ? "_2" : "_1"); ABTests.daily_rewards_type = none.daily_rewards_type; }
        else { ABTests.daily_rewards_name = "popup" + ((Random.Range (0, 2) != 0) ? "_2" : "_1"); ABTests.daily_rewards_type = popup.daily_rewards_type; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_daily_rewards", ABTests.daily_rewards_name }, });
    }
    public override void ForceToNew () {
        if (popup == null) { ABTests.daily_rewards_enabled = false; return; }
        // The forced path also draws the "_1"/"_2" suffix, so forced players still spread over
        // both popup names.
        ABTests.daily_rewards_name = "popup" + ((Random.Range (0, 2) != 0) ? "_2" : "_1"); ABTests.daily_rewards_type = popup.daily_rewards_type; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_daily_rewards", ABTests.daily_rewards_name }, });
    }
}
[Serializable]
public class ABTests_GameBalancingData { public float cohort; public float upgrades_prices_multiplyer; }
[Serializable]
public class ABTests_GameBalancing : ABTests_Data_Item {
    /// <summary>
    /// Three variants. Only RandomizeTracking is overridden in this class.
    /// </summary>
    public bool enabled; public float default_upgrades_prices_multiplyer; public ABTests_GameBalancingData easy, normal, hard;
    public override void RandomizeTracking () {
        if (easy == null || normal == null || hard == null) { ABTests.game_balancing_enabled = false; return; }
        // With cohorts easy 1, normal 2 and hard 1, the draw is from 0 to 4. A value up to 1 gives
        // easy, above 1 and up to 3 gives normal, and above 3 gives hard.
        float random = Random.Range (0, easy.cohort + normal.cohort + hard.cohort);
        // The normal variant is recorded and logged as "medium", so the logged name differs from
        // the field and JSON key "normal".
        if (random <= easy.cohort) { ABTests.game_balancing_name = "easy"; ABTests.game_balancing_upgrades_prices_multiplyer = easy.upgrades_prices_multiplyer; }
        else if (random <= easy.cohort + normal.cohort) { ABTests.game_balancing_name = "medium"; ABTests.game_balancing_upgrades_prices_multiplyer = normal.upgrades_prices_multiplyer; }
        else { ABTests.game_balancing_name = "hard"; ABTests.game_balancing_upgrades_prices_multiplyer = hard.upgrades_prices_multiplyer; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_game_balancing", ABTests.game_balancing_name }, });
    }
}
[Serializable]
public class ABTests_HeaderData { public float cohort; public int header; }
[Serializable]
public class ABTests_Header : ABTests_Data_Item {
    /// <summary>
    /// header is an int code that is copied into ABTests.game_header_type.
    /// </summary>
    public bool enabled; public int default_header; public ABTests_HeaderData old_header, new_header;
    public override void RandomizeTracking () {
        if (old_header == null || new_header == null) { ABTests.game_header_enabled = false; return; }
        float random = Random.Range (0, old_header.cohort + new_header.cohort);
        // The chosen variant's name is written before the event is logged, because the event reads
        // it back from ABTests.game_header_name.
        if (random <= old_header.cohort) { ABTests.game_header_name = "old_header"; ABTests.game_header_type = old_header.header; }
        else { ABTests.game_header_name = "new_header"; ABTests.game_header_type = new_header.header; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_header", ABTests.game_header_name }, });
    }
    public override void ForceToNew () {
        if (new_header == null) { ABTests.game_header_enabled = false; return; }
        ABTests.game_header_name = "new_header"; ABTests.game_header_type = new_header.header; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_header", ABTests.game_header_name }, });
    }
}
[Serializable]
public class ABTests_HighlightLongPressData { public float cohort; public bool highlight_long_press; }
[Serializable]
public class ABTests_HighlightLongPress : ABTests_Data_Item {
    /// <summary>
    /// The shared active flag takes the bool stored in the variant, not the variant's name. If both
    /// variants carry the same bool, the two groups behave the same and differ only in the logged
    /// name.
    /// </summary>
    public bool enabled; public bool default_highlight_long_press; public ABTests_HighlightLongPressData highlight_long_press_off, highlight_long_press_on;
    public override void RandomizeTracking () {
        if (highlight_long_press_off == null || highlight_long_press_on == null) { ABTests.highlightLongPress_enabled = false; return; }
        float random = Random.Range (0, highlight_long_press_off.cohort + highlight_long_press_on.cohort);
        // Any value up to highlight_long_press_off.cohort selects off, and anything above it
        // selects on.
        if (random <= highlight_long_press_off.cohort) { ABTests.highlightLongPress_name = "highlight_long_press_off"; ABTests.highlightLongPress_active = highlight_long_press_off.highlight_long_press; }
        else { ABTests.highlightLongPress_name = "highlight_long_press_on"; ABTests.highlightLongPress_active = highlight_long_press_on.highlight_long_press; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_highlight_long_press", ABTests.highlightLongPress_name }, });
    }
    public override void ForceToNew () {
        if (highlight_long_press_on == null) { ABTests.highlightLongPress_enabled = false; return; }
        ABTests.highlightLongPress_name = "highlight_long_press_on"; ABTests.highlightLongPress_active = highlight_long_press_on.highlight_long_press; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_highlight_long_press", ABTests.highlightLongPress_name }, });
    }
}
[Serializable]
public class ABTests_MysteriousPackageData { public float cohort; public float mysterious_package_cooldown_0_means_disabled; }
[Serializable]
public class ABTests_MysteriousPackage : ABTests_Data_Item {
    /// <summary>
    /// The chosen variant's cooldown float is copied into ABTests.mysterious_package_cooldown as it
    /// stands.
    /// </summary>
    public bool enabled; public float default_mysterious_package_cooldown_0_means_disabled; public ABTests_MysteriousPackageData mysterious_package_disabled, mysterious_package_enabled;
    public override void RandomizeTracking () {
        if (mysterious_package_disabled == null || mysterious_package_enabled == null) { ABTests.mysterious_package_enabled = false; return; }
        float random = Random.Range (0, mysterious_package_disabled.cohort + mysterious_package_enabled.cohort);
        // The shared flag ABTests.mysterious_package_enabled is only ever set to false here, on
        // the null path. Choosing the "mysterious_package_enabled" variant does not set it.
        if (random <= mysterious_package_disabled.cohort) { ABTests.mysterious_package_name = "mysterious_package_disabled"; ABTests.mysterious_package_cooldown = mysterious_package_disabled.mysterious_package_cooldown_0_means_disabled; }
        else { ABTests.mysterious_package_name = "mysterious_package_enabled"; ABTests.mysterious_package_cooldown = mysterious_package_enabled.mysterious_package_cooldown_0_means_disabled; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_mysterious_package", ABTests.mysterious_package_name }, });
    }
    public override void ForceToNew () {
        if (mysterious_package_enabled == null) { ABTests.mysterious_package_enabled = false; return; }
        ABTests.mysterious_package_name = "mysterious_package_enabled"; ABTests.mysterious_package_cooldown = mysterious_package_enabled.mysterious_package_cooldown_0_means_disabled; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_mysterious_package", ABTests.mysterious_package_name }, });
    }
}
[Serializable]
public class ABTests_OfflineEarningsData { public float cohort; public int offline_earnings_design; }
[Serializable]
public class ABTests_OfflineEarnings : ABTests_Data_Item {
    /// <summary>
    /// Newtonsoft matches JSON keys to these public field names, so the key for the second variant
    /// must be spelled "new_offline_earnings_designn". That same spelling is also the name that
    /// gets logged.
    /// </summary>
    public bool enabled; public int default_offline_earnings_design; public ABTests_OfflineEarningsData old_offline_earnings_design, new_offline_earnings_designn;
    public override void RandomizeTracking () {
        if (old_offline_earnings_design == null || new_offline_earnings_designn == null) { ABTests.offline_earnings_enabled = false; return; }
        float random = Random.Range (0, old_offline_earnings_design.cohort + new_offline_earnings_designn.cohort);
        // Copies the chosen variant's int design code into ABTests.offline_earnings_type.
        if (random <= old_offline_earnings_design.cohort) { ABTests.offline_earnings_name = "old_offline_earnings_design"; ABTests.offline_earnings_type = old_offline_earnings_design.offline_earnings_design; }
        else { ABTests.offline_earnings_name = "new_offline_earnings_designn"; ABTests.offline_earnings_type = new_offline_earnings_designn.offline_earnings_design; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_offline_earnings_design", ABTests.offline_earnings_name }, });
    }
    public override void ForceToNew () {
        if (new_offline_earnings_designn == null) { ABTests.offline_earnings_enabled = false; return; }
        ABTests.offline_earnings_name = "new_offline_earnings_designn"; ABTests.offline_earnings_type = new_offline_earnings_designn.offline_earnings_design; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_offline_earnings_design", ABTests.offline_earnings_name }, });
    }
}
[Serializable]
public class ABTests_PlanterColorPickerData { public float cohort; public bool planter_color_picker; }
[Serializable]
public class ABTests_PlanterColorPicker : ABTests_Data_Item {
    /// <summary>
    /// Works like the long-press test: a bool copied from the chosen variant into
    /// ABTests.planter_color_picker_active.
    /// </summary>
    public bool enabled; public bool default_planter_color_picker; public ABTests_PlanterColorPickerData planter_color_picker_off, planter_color_picker_on;
    public override void RandomizeTracking () {
        if (planter_color_picker_off == null || planter_color_picker_on == null) { ABTests.planter_color_picker_enabled = false; return; }
        float random = Random.Range (0, planter_color_picker_off.cohort + planter_color_picker_on.cohort);
        // Picks off for values up to the off cohort and on otherwise, then logs under
        // ab_test_planter_color_picker.
        if (random <= planter_color_picker_off.cohort) { ABTests.planter_color_picker_name = "planter_color_picker_off"; ABTests.planter_color_picker_active = planter_color_picker_off.planter_color_picker; }
        else { ABTests.planter_color_picker_name = "planter_color_picker_on"; ABTests.planter_color_picker_active = planter_color_picker_on.planter_color_picker; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_planter_color_picker", ABTests.planter_color_picker_name }, });
    }
    public override void ForceToNew () {
        if (planter_color_picker_on == null) { ABTests.planter_color_picker_enabled = false; return; }
        ABTests.planter_color_picker_name = "planter_color_picker_on"; ABTests.planter_color_picker_active = planter_color_picker_on.planter_color_picker; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_planter_color_picker", ABTests.planter_color_picker_name }, });
    }
}
[Serializable]
public class ABTests_PlantingTimerSkipData { public float cohort; public float plant_now_timer_multiplyer; }
[Serializable]
public class ABTests_PlantingTimerSkip : ABTests_Data_Item {
    /// <summary>
    /// The multiplier is a float copied from the chosen variant into
    /// ABTests.planting_timer_skip_multiplyer.
    /// </summary>
    public bool enabled; public float default_plant_now_timer_multiplyer; public ABTests_PlantingTimerSkipData quick_plant_now_time, slow_plant_now_time;
    public override void RandomizeTracking () {
        if (quick_plant_now_time == null || slow_plant_now_time == null) { ABTests.planting_timer_skip_enabled = false; return; }
        float random = Random.Range (0, quick_plant_now_time.cohort + slow_plant_now_time.cohort);
        // The quick variant wins for values up to its cohort weight. The tie rule is the same as
        // in the other two-variant tests.
        if (random <= quick_plant_now_time.cohort) { ABTests.planting_timer_skip_name = "quick_plant_now_time"; ABTests.planting_timer_skip_multiplyer = quick_plant_now_time.plant_now_timer_multiplyer; }
        else { ABTests.planting_timer_skip_name = "slow_plant_now_time"; ABTests.planting_timer_skip_multiplyer = slow_plant_now_time.plant_now_timer_multiplyer; } FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_planting_timer_skip", ABTests.planting_timer_skip_name }, });
    }
    public override void ForceToNew () {
        if (slow_plant_now_time == null) { ABTests.planting_timer_skip_enabled = false; return; }
        // Forcing picks slow_plant_now_time, because it is the second declared variant here, and
        // the forced path in each test takes the second one.
        ABTests.planting_timer_skip_name = "slow_plant_now_time"; ABTests.planting_timer_skip_multiplyer = slow_plant_now_time.plant_now_timer_multiplyer; FB.LogAppEvent ("JoinPanel_ABTtest", null, new Dictionary<string, object> { { "ab_test_planting_timer_skip", ABTests.planting_timer_skip_name }, });
    }
}
/// <summary>
/// Holds a cohort weight and an int shop_type, the same shape as the other variant classes.
/// </summary>
[Serializable]
public class ABTests_ShopData { public float cohort; public int shop_type; }
/// <summary>
/// Holds only an enabled flag and a default bool, and overrides neither RandomizeTracking nor
/// ForceToNew.
/// </summary>
[Serializable]
public class ABTests_Banner : ABTests_Data_Item { public bool enabled; public bool default_banner; }
/// <summary>
/// Like the banner test, this holds only an enabled flag and a default bool, with no overrides.
/// </summary>
[Serializable]
public class ABTests_BackgroundAnimation : ABTests_Data_Item { public bool enabled; public bool default_background_animation; }

/// <summary>
/// The live A/B test values that the game reads: each test's on/off flag, the name of the variant
/// drawn, and the value that variant (or the default) gives.
/// </summary>
public static class ABTests
{
    /// <summary>
    /// Per-test on/off flags. The test classes above only ever set them to false, when a test's
    /// variants are missing from the JSON.
    /// </summary>
    public static bool game_balancing_enabled, game_banner_enabled, game_header_enabled, highlightLongPress_enabled, offline_earnings_enabled, planting_timer_skip_enabled, tutorial_enabled, reset_booster_cooldown_enabled, mysterious_package_enabled, background_animation_enabled, boosters_redesign_enabled, planter_color_picker_enabled, test_group_enabled, shop_enabled, daily_rewards_enabled;
    /// <summary>
    /// Names of the drawn variants. These are the exact strings sent to Facebook, so renaming a
    /// variant name string splits that test's event data.
    /// </summary>
    public static string game_balancing_name, game_header_name, highlightLongPress_name, offline_earnings_name, planting_timer_skip_name, tutorial_name, reset_booster_cooldown_name, mysterious_package_name, boosters_redesign_name, planter_color_picker_name, test_group_name, shop_name, daily_rewards_name;
    /// <summary>
    /// Every upgrade price is multiplied by this; 1 leaves prices as they are.
    /// </summary>
    public static float game_balancing_upgrades_prices_multiplyer = 1f;
    /// <summary>
    /// These values start at 0 until a test writes them, unlike the price multiplier, which starts
    /// at 1.
    /// </summary>
    public static float planting_timer_skip_multiplyer, reset_booster_cooldown_time_in_sec, mysterious_package_cooldown;
    /// <summary>
    /// Bools copied from the chosen variant of the banner, long-press, background-animation and
    /// planter color picker tests.
    /// </summary>
    public static bool game_banner_active, highlightLongPress_active, background_animation_active, planter_color_picker_active;
    /// <summary>
    /// Int codes copied from the chosen variant of the header, offline-earnings, boosters-redesign
    /// and daily-rewards tests, plus tutorial, test group and shop.
    /// </summary>
    public static int game_header_type, offline_earnings_type, tutorial_type, boosters_redesign_type, test_group_type, shop_type, daily_rewards_type;

    /// <summary>
    /// Starts the A/B tests from the remote config: switched-off tests take their defaults, then
    /// the player is put into the cohorts.
    /// </summary>
    public static void Init(string json)
    {
        // Any member missing from the JSON stays at its default, so an absent variant object is
        // null, which is the case each RandomizeTracking checks for.
        ABTests_Data data = JsonConvert.DeserializeObject<ABTests_Data>(json);
        data.UpdateDefaults();
        // Init has no guard against repeat calls, so calling it again draws the cohorts again and
        // logs the events again.
        data.RandomizeTracking();
    }
}

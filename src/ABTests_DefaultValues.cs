/*
 * Carries the fallback value for each A/B test, using the same test types and field names as
 * ABTests_Data. ABTests_Data.UpdateDefaults reads the default_* member of the matching field here
 * whenever that test arrives disabled. A field it reaches must be non-null, or the lookup fails.
 */
using UnityEngine;
using Newtonsoft.Json;

public class ABTests_DefaultValues
{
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
    public ABTests_TestGroup ab_test_test_group;
    public ABTests_Shop ab_test_shop;
    public ABTests_DailyRewards ab_test_daily_rewards;
}

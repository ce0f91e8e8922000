using System.Collections.Generic;
using Facebook.Unity;

public enum AdRewardSource { MysteriousPackage }

public delegate void VoidEventHandler();

public static class LogEvents
{
    /// <summary>
    /// Set once the player has been put into the A/B test cohorts.
    /// </summary>
    public static bool trackRandomize;

    public static void AdShownRewarded(AdRewardSource source)
    {
        FB.LogAppEvent("AdShownRewarded", null, new Dictionary<string, object> { { "source", source.ToString() } });
    }
}

// Stand-ins for the ad service (Ads: a rewarded ad is always ready and always watched to the end)
// and the phone's haptics (HapticFeedback); both write what they did to the console.
using System;

public static class Ads
{
    public static bool isShowingAds;

    public static bool CanShowRewarded(AdRewardSource source) => true;

    public static void ShowRewarded(VoidEventHandler onRewarded)
    {
        Console.WriteLine("ad: rewarded ad watched");
        onRewarded();
    }
}

public static class HapticFeedback
{
    public enum NotificationType { Error }

    public static void DoHaptic(NotificationType type) { Console.WriteLine("haptic: " + type); }
}

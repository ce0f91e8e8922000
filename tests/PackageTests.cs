/*
 * Builds a GameScene and steps it frame by frame to test the mysterious package: when it drops,
 * how it falls, what tapping it does, and pause handling. The popup's count-up and collect paths
 * are tested too. The helpers share the scene field: StartScene sets the cooldown, then builds and
 * runs one frame. CooldownPassed backdates the last drop. Drop combines both and returns the
 * spawned package.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class PackageTests : GameTest
{
    /// <summary>
    /// Rebuilt by StartScene in every test.
    /// </summary>
    GameScene scene;

    MysteriousPackageBase packageBase => scene.packageBase;

    void StartScene(float cooldown)
    {
        ABTests.mysterious_package_cooldown = cooldown;
        scene = GameScene.Build();
        Engine.Frame(Frame);
    }

    /// <summary>
    /// A minute exceeds the 5 s cooldown most tests use, so the next frame may drop a package.
    /// </summary>
    void CooldownPassed() => packageBase.lastTimeDropped = DateTime.UtcNow.AddMinutes(-1);

    /// <summary>
    /// One frame after backdating is expected to spawn the package returned here.
    /// </summary>
    MysteriousPackage Drop()
    {
        CooldownPassed();
        Engine.Frame(Frame);
        return packageBase.package;
    }

    [Fact]
    public void PackageDropsAfterTheCooldownFallsAndGoesAfter15Seconds()
    {
        StartScene(5);
        Run(1);
        // With a 5 s cooldown, nothing drops in the first second.
        Assert.True(packageBase.package == null);

        var package = Drop();
        float height = package.transform.localPosition.y;
        Assert.InRange(height, 9.5f, 11.5f);
        Run(1);
        Assert.True(package.transform.localPosition.y < height);
        // Parachute descent is expected at -100*Frame to three decimals, with sideways drift.
        Assert.Equal(-100 * Frame, package.rigid.velocity.y, 3);
        Assert.NotEqual(0, package.rigid.velocity.x);
        var rope = package.lines[1];
        // The rope's second point follows the box anchor, expressed in the rope's local space.
        Assert.Equal(rope.transform.InverseTransformPoint(package.boxAnchor.position), rope.positions[1]);

        // One plus 14.5 seconds passes the 15 s lifetime; Unity's overloaded == reports the
        // destroyed package as null.
        Run(14.5f);
        Assert.True(package == null);
        Assert.True(packageBase.package == null);
    }

    [Fact]
    public void ACooldownOfHalfASecondOrLessNeverDrops()
    {
        StartScene(0.5f);
        // Even with the last drop a minute ago, a 0.5 s cooldown yields no package.
        CooldownPassed();
        Run(1);
        Assert.True(packageBase.package == null);
    }

    [Fact]
    public void ResumeRestartsTheTimerAndRemovesThePackageInFlight()
    {
        StartScene(5);
        var package = Drop();
        // While ads show, resuming destroys the package in flight but leaves the backdated drop
        // time in place.
        Ads.isShowingAds = true;
        CooldownPassed();
        Engine.SendPause(false);
        Assert.True(package == null);
        Assert.True(DateTime.UtcNow - packageBase.lastTimeDropped > TimeSpan.FromSeconds(30));

        // With ads off, resuming resets the timer, so the backdated time no longer causes a drop.
        Ads.isShowingAds = false;
        Engine.SendPause(false);
        Run(0.1f);
        Assert.True(packageBase.package == null);
    }

    [Fact]
    public void TappingTheParachuteCutsItFromThatPackageOnly()
    {
        StartScene(5);
        var package = Drop();

        Engine.Tap(package.parachute.gameObject);
        Assert.False(package.parachute.enabled || package.boxJoint.enabled || package.lines.Any(l => l.enabled));
        Run(1.1f);
        // After the cut, the package falls at -500*Frame, five times its parachute speed.
        Assert.Equal(-500 * Frame, package.rigid.velocity.y, 3);

        // The prefab and a fresh drop must keep parachute, joint and lines enabled. DestroyPackage
        // clears the current package so Drop can spawn another.
        var prefab = packageBase.package_prefab.GetComponent<MysteriousPackage>();
        packageBase.DestroyPackage();
        foreach (var kept in new[] { prefab, Drop() })
            Assert.True(kept.parachute.enabled && kept.boxJoint.enabled && kept.lines.All(l => l.enabled));
    }

    [Fact]
    public void TappingTheBoxCatchesThePackageShowsThePopupAndRestartsTheTimer()
    {
        StartScene(5);
        var package = Drop();
        // Backdating before the tap shows that catching the package restarts the timer.
        CooldownPassed();

        Engine.Tap(package.boxAnchor.gameObject);

        Assert.True(package == null);
        Assert.True(scene.popup.popup.gameObject.activeSelf);
        Run(0.1f);
        Assert.True(packageBase.package == null);
    }

    [Fact]
    public void TheRewardCountsUpThenCollectPaysIt()
    {
        // Cooldown 0 keeps packages out of the way; the popup is driven directly.
        StartScene(0);
        var popup = scene.popup;
        // Expected reward is 15% of plant 2's level-60 value, rounded.
        double earnings = Math.Round(PlantData.GetValue(2, 60) * 0.15);

        popup.Show();
        Assert.Equal(earnings, popup.earnings);
        Assert.Equal("<sprite=0> 0", popup.label.text);
        Assert.Equal(popup.notAvailableColor, popup.collectButton.image.color);
        Assert.Equal("animation", popup.package.AnimationName);
        // Mid-count, the label is neither 0 nor the full amount, and Collect pays nothing.
        Run(2.5f);
        Assert.NotEqual("<sprite=0> 0", popup.label.text);
        Assert.NotEqual("<sprite=0> " + earnings, popup.label.text);
        popup.Collect();
        Assert.Equal(0, Main.bubbles);

        // After 3.5 s in total, the count has finished; Collect then closes the popup within 0.3 s
        // and pays the full amount.
        Run(1);
        Assert.Equal("<sprite=0> " + earnings, popup.label.text);
        Assert.Equal(popup.availableColor, popup.collectButton.image.color);
        popup.Collect();
        Run(0.3f);
        Assert.False(popup.popup.gameObject.activeSelf);
        Assert.Equal(earnings, Main.bubbles);
        Assert.Equal(earnings.ToString(), scene.bubbleBar.label.text);
        Assert.Contains("sound: collect", Output);
    }

    [Fact]
    public void CollectX2WaitsForTheCountThenPaysThreeTimesAfterTheAd()
    {
        StartScene(0);
        var popup = scene.popup;
        popup.Show();

        // Before the count ends, Collectx2 plays the error sound and haptic and shows no ad.
        popup.Collectx2();
        Assert.Contains("sound: error", Output);
        Assert.Contains("haptic: Error", Output);
        Assert.Empty(FB.events);

        Run(3.1f);
        popup.Collectx2();
        Assert.Equal("AdShownRewarded", Assert.Single(FB.events).name);
        // The popup closes by 0.7 s, but payment lands only between 0.7 and 0.9 s, at three times
        // the earnings.
        Run(0.7f);
        Assert.False(popup.popup.gameObject.activeSelf);
        Assert.Equal(0, Main.bubbles);
        Run(0.2f);
        Assert.Equal(popup.earnings * 3, Main.bubbles);
        Assert.Equal((popup.earnings * 3).ToString(), scene.bubbleBar.label.text);
        Assert.Contains("sound: collect", Output);
    }
}

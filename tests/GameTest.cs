using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

// The game keeps its state in statics: tests run one at a time and each starts from a clear scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
    protected const float Frame = 1 / 60f;
    readonly StringWriter output = new StringWriter();

    /// <summary>What the stand-ins wrote: sounds, haptics, ads and analytics events.</summary>
    protected string Output => output.ToString();

    protected GameTest()
    {
        Engine.Clear();
        FB.events.Clear();
        LogEvents.trackRandomize = false;
        Main.bubbles = 0;
        ABTests.test_group_type = 0;
        ABTests.game_balancing_upgrades_prices_multiplyer = 1;
        Console.SetOut(output);
    }

    protected static void Run(float seconds)
    {
        for (int i = 0; i < seconds / Frame; i++) Engine.Frame(Frame);
    }
}

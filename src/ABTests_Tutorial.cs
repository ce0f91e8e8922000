/*
 * Chooses between the old and new tutorial for the player by a weighted draw over the two cohorts,
 * or forces the new one, setting shared ABTests tutorial fields and logging the result to
 * Facebook.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using DarkTonic.MasterAudio;
using I2.Loc;
using Rng = System.Random;
using Facebook.Unity;
using DG.Tweening;

[System.Serializable]
public class ABTests_TutorialData
{
	public float cohort;
	public int tutorial; // 0 - old, 1 - new
}

[System.Serializable]
public class ABTests_Tutorial : ABTests_Data_Item
{
	public bool enabled = false;
	public int default_tutorial; // 0 - old, 1 - new

	public ABTests_TutorialData old_tutorial;
	public ABTests_TutorialData new_tutorial;

	public override void RandomizeTracking()
	{
		// Both variants must exist for a draw; otherwise the tutorial test is disabled.
		if(old_tutorial == null || new_tutorial == null)
		{
			ABTests.tutorial_enabled = false;
			return;
		}

		float cohort_all = old_tutorial.cohort + new_tutorial.cohort;
		float random = UnityEngine.Random.Range(0, cohort_all);
		if(random <= old_tutorial.cohort) { ABTests.tutorial_name = "old_tutorial"; ABTests.tutorial_type = old_tutorial.tutorial; }
		else { ABTests.tutorial_name = "new_tutorial"; ABTests.tutorial_type = new_tutorial.tutorial; }

		FB.LogAppEvent("JoinPanel_ABTtest", null, new Dictionary<string, object>(){{ "ab_test_tutorial", ABTests.tutorial_name }});
	}

	/// <summary>
	/// Skips the draw and assigns new_tutorial directly, needing only that variant to exist; it
	/// logs under the same event key as the random path.
	/// </summary>
	public override void ForceToNew()
	{
		if(new_tutorial == null)
		{
			ABTests.tutorial_enabled = false;
			return;
		}

		ABTests.tutorial_name = "new_tutorial"; ABTests.tutorial_type = new_tutorial.tutorial;

		FB.LogAppEvent("JoinPanel_ABTtest", null, new Dictionary<string, object>(){{ "ab_test_tutorial", ABTests.tutorial_name }});
	}
}

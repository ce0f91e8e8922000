/*
 * Splits players between a normal and an all group by a weighted draw over the two cohorts,
 * records the result in shared ABTests fields and logs it to Facebook.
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
public class ABTests_ABTests_TestGroupData
{
	public float cohort;
	public int group_type; // 0 - normal, 1 - all
}

[System.Serializable]
public class ABTests_TestGroup : ABTests_Data_Item
{
	public bool enabled = false;
	public int default_group_type; // 0 - normal, 1 - all

	public ABTests_ABTests_TestGroupData normal_group;
	public ABTests_ABTests_TestGroupData all_group;

	public override void RandomizeTracking()
	{
		// A missing group disables the test instead of assigning one.
		if(normal_group == null || all_group == null)
		{
			ABTests.test_group_enabled = false;
			return;
		}

		float cohort_all = normal_group.cohort + all_group.cohort;
		float random = UnityEngine.Random.Range(0, cohort_all);
		// With cohorts 70 and 30, draws up to 70 pick normal_group; if both cohorts are zero the
		// draw is 0 and normal_group wins.
		if(random <= normal_group.cohort) { ABTests.test_group_name = "normal_group"; ABTests.test_group_type = normal_group.group_type; }
		else { ABTests.test_group_name = "all_group"; ABTests.test_group_type = all_group.group_type; }

		FB.LogAppEvent("JoinPanel_ABTtest", null, new Dictionary<string, object>(){{ "ab_test_test_group", ABTests.test_group_name }});
	}
}

/*
 * Assigns the player one of three shop variants by a weighted random draw over their cohorts,
 * stores the name and type in shared ABTests fields, and logs the choice to Facebook.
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
public class ABTests_Shop : ABTests_Data_Item
{
	public bool enabled = false;
	public int default_shop_type; // 0 - none, 1 - shop_green, 2 - shop_orange

	public ABTests_ShopData none;
	public ABTests_ShopData shop_green;
	public ABTests_ShopData shop_orange;

	public override void RandomizeTracking()
	{
		if(none == null || shop_green == null || shop_orange == null)
		{
			ABTests.shop_enabled = false;
			return;
		}

		// Cohorts 50, 25, 25 give a draw in 0..100; 60 passes 50 but not 75, so shop_green wins,
		// and a draw exactly on a boundary goes to the earlier variant.
		float cohort_all = none.cohort + shop_green.cohort + shop_orange.cohort;
		float random = UnityEngine.Random.Range(0, cohort_all);
		// Range(0,2) yields 0 or 1, so the _1 or _2 suffix is picked evenly.
		if(random <= none.cohort) { ABTests.shop_name = "none" + ((UnityEngine.Random.Range(0,2) == 0) ? "_1" : "_2"); ABTests.shop_type = none.shop_type; }
		else if(random <= none.cohort + shop_green.cohort) { ABTests.shop_name = "shop_green" + ((UnityEngine.Random.Range(0,2) == 0) ? "_1" : "_2"); ABTests.shop_type = shop_green.shop_type; }
		else { ABTests.shop_name = "shop_orange" + ((UnityEngine.Random.Range(0,2) == 0) ? "_1" : "_2"); ABTests.shop_type = shop_orange.shop_type; }

		FB.LogAppEvent("JoinPanel_ABTtest", null, new Dictionary<string, object>(){{ "ab_test_shop", ABTests.shop_name }});
	}
}

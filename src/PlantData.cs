/*
 * Stores one plant's saved state (position, level, planter colour, planted flag, value) and
 * computes level-based values and upgrade prices. IncreaseLevel bumps the level, recomputes value
 * from info.listIndex, notifies the linked Plant, then calls Main.SavePlantDatas.
 */
using System;
using UnityEngine;

[Serializable]
public class PlantData
{

    public int floor;
    public int place;

    public int index;

    public int level;

    public int plantNumber;

    public int planterColor;
    public bool planted;
    public double value;

    /// <summary>
    /// These runtime links are skipped when serializing, so they must be reassigned after loading
    /// before IncreaseLevel, which dereferences both.
    /// </summary>
    [NonSerialized]
    public Plant plant;
    [NonSerialized]
    public PlantInfo info;

    public PlantData()
    {
    }

    public void IncreaseLevel()
    {
        level++;
        this.value = PlantData.GetValue(info.listIndex, level);

        plant.LevelIncreased();

        Main.SavePlantDatas();
    }

    /// <summary>
    /// Value is round((index+1)^1.05 * level^1.05); indices -1 and -2 use base 5. For example,
    /// index 0 at level 2 gives 1 * 2.07, which rounds to 2.
    /// </summary>
    public static double GetValue(int checkIndex, int checkLevel)
    {
        if (checkIndex == -1)
        {
            return Math.Round(Math.Pow(5f, 1.05f) * Math.Pow(checkLevel, 1.05f));
        }
        else if (checkIndex == -2)
        {
            return Math.Round(Math.Pow(5f, 1.05f) * Math.Pow(checkLevel, 1.05f));
        }
        return Math.Round(Math.Pow(checkIndex + 1, 1.05f) * Math.Pow(checkLevel, 1.05f));
    }

    public static double GetPrice(int checkIndex, int checkLevel)
    {
        if (checkIndex == -1)
            return Math.Round(Math.Pow(5f, 3.85f)
                       * Math.Pow(checkLevel + 16, 1.25f + checkLevel * 0.01f)
                       * ABTests.game_balancing_upgrades_prices_multiplyer);
        else if(checkIndex == -2)
            return Math.Round(Math.Pow(5f, 3.85f)
           * Math.Pow(checkLevel + 16, 1.25f + checkLevel * 0.01f)
           * ABTests.game_balancing_upgrades_prices_multiplyer);
        // The level exponent grows by 0.01 per level, so prices accelerate; special indices use
        // base 5^3.85 and offset 16 instead of 15.
        return Math.Round(Math.Pow(checkIndex + 1, 3.75f)
                       * Math.Pow(checkLevel + 15, 1.25f + checkLevel * 0.01f)
                       * ABTests.game_balancing_upgrades_prices_multiplyer);
    }
}

using System;
using TMPro;
using UnityEngine;

public class Plant : MonoBehaviour
{
    public PlantData data;

    /// <summary>
    /// Label of the plant's level
    /// </summary>
    public TextMeshProUGUI levelLabel;

    public SpriteRenderer planter;

    /// <summary>
    /// Planter colours by index: 0 the plain planter, 1 to 4 those of the colour picker.
    /// </summary>
    public Color[] planterColors;

    public void LevelIncreased()
    {
        levelLabel.text = data.level.ToString();
    }

    public void ChangePlanterColor(int index)
    {
        data.planterColor = index;
        planter.color = planterColors[index];
        Main.SavePlantDatas();
    }
}

[Serializable]
public class PlantInfo
{
    public int listIndex;
}

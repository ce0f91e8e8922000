/*
 * Tests plant data and the colour picker. A level-up should update value, label and the saved
 * plantDatas.json file. GetValue and GetPrice are checked by list index, including the special
 * negative indices -1 and -2. The picker is gated by ABTests.planter_color_picker_active.
 */
using System.IO;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

public class PlantTests : GameTest
{
    /// <summary>
    /// Reads the saved array from persistentDataPath and returns the entry for the given plant
    /// index.
    /// </summary>
    static JToken Saved(int plant) => JArray.Parse(File.ReadAllText(Path.Combine(Application.persistentDataPath, "plantDatas.json")))[plant];

    [Fact]
    public void LevelUpRaisesLevelAndValueShowsTheLevelAndSavesIt()
    {
        var plant = GameScene.Build().plants[1];
        int level = plant.data.level;

        plant.data.IncreaseLevel();

        Assert.Equal(level + 1, plant.data.level);
        Assert.Equal(PlantData.GetValue(1, level + 1), plant.data.value);
        Assert.Equal((level + 1).ToString(), plant.levelLabel.text);
        // The saved entry holds the new level but no 'plant' key.
        Assert.Equal(level + 1, (int)Saved(1)["level"]);
        Assert.Null(Saved(1)["plant"]);
    }

    [Fact]
    public void ValueAndPriceByListPositionAndForTheSpecialPlaces()
    {
        Assert.Equal(1, PlantData.GetValue(0, 1));
        Assert.Equal(11, PlantData.GetValue(-1, 2));
        // Index -2 matches index 4 for value, and matches -1 for price.
        Assert.Equal(PlantData.GetValue(4, 2), PlantData.GetValue(-2, 2));
        Assert.Equal(30, PlantData.GetPrice(0, 0));
        Assert.Equal(15710, PlantData.GetPrice(-1, 0));
        Assert.Equal(PlantData.GetPrice(-1, 3), PlantData.GetPrice(-2, 3));
    }

    [Fact]
    public void ColourPickerDoesNothingWhileSwitchedOff()
    {
        var scene = GameScene.Build();
        Engine.Frame(Frame);
        // Switched off after the first frame, so the scene's own setup cannot override it.
        ABTests.planter_color_picker_active = false;

        scene.picker.ShowAtPlant(scene.plants[0]);

        Assert.False(scene.picker.popup.gameObject.activeSelf);
    }

    [Fact]
    public void ColourPickerShowsAtThePlantTintsItAndHidesOnASecondTap()
    {
        var scene = GameScene.Build();
        Engine.Frame(Frame);
        ABTests.planter_color_picker_active = true;
        var picker = scene.picker;
        var markers = new[] { picker.colorSetter1, picker.colorSetter2, picker.colorSetter3, picker.colorSetter4 };
        // Markers are numbered from 1, so planterColor 2 lights the second one.
        scene.plants[1].data.planterColor = 2;

        picker.ShowAtPlant(scene.plants[1]);
        Run(0.3f);
        // Plants 1 and 2 put the popup 3 units apart, at x 3 and x 6.
        Assert.Equal(new Vector3(3, 2.5f, 0), picker.popup.transform.position);
        Assert.Equal(1, picker.popup.alpha);
        Assert.Equal(new[] { false, true, false, false }, System.Array.ConvertAll(markers, m => m.activeSelf));

        picker.SelectColor(4);
        Assert.Equal(new[] { false, false, false, true }, System.Array.ConvertAll(markers, m => m.activeSelf));
        Assert.Equal(scene.plants[1].planterColors[4], scene.plants[1].planter.color);
        Assert.Equal(4, (int)Saved(1)["planterColor"]);

        // Moving to another plant repositions the popup at once, without hiding it.
        picker.ShowAtPlant(scene.plants[2]);
        Assert.Equal(new Vector3(6, 2.5f, 0), picker.popup.transform.position);

        // A second tap on the same plant fades the popup out: still active at 0.1 s, hidden by 0.3
        // s.
        picker.ShowAtPlant(scene.plants[2]);
        Run(0.1f);
        Assert.True(picker.popup.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(picker.popup.gameObject.activeSelf);
    }
}

using System.Collections.Generic;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The objects of the game's scene, built in code as the scene file would hold them.
/// </summary>
public class GameScene
{
    public MysteriousPackageBase packageBase;
    public MysteriousPackagePopup popup;
    public BubbleBar bubbleBar;
    public PlanterColorPicker picker;
    public Plant[] plants = new Plant[3];

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    public static GameScene Build()
    {
        var scene = new GameScene();
        new GameObject("Main").AddComponent<Main>();

        var sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        var soundBase = sound.AddComponent<SoundBase>();
        soundBase.collect = new AudioClip { name = "collect" };
        soundBase.error = new AudioClip { name = "error" };

        var bar = new GameObject("BubbleBar");
        scene.bubbleBar = bar.AddComponent<BubbleBar>();
        scene.bubbleBar.label = bar.AddComponent<TextMeshProUGUI>();

        // The package prefab: parachute, two ropes and the box hanging on a joint.
        var prefab = Engine.Prefab("MysteriousPackage");
        var package = prefab.AddComponent<MysteriousPackage>();
        package.rigid = prefab.AddComponent<Rigidbody2D>();
        var parachute = Child("Parachute", prefab);
        package.parachute = parachute.AddComponent<SpriteRenderer>();
        parachute.AddComponent<MysteriousPackageParachute>();
        package.lines = new LineRenderer[2];
        for (int i = 0; i < 2; i++)
        {
            var rope = Child("Rope" + i, prefab);
            rope.transform.localPosition = new Vector3(i - 0.5f, 0.5f, 0);
            package.lines[i] = rope.AddComponent<LineRenderer>();
        }
        var box = Child("Box", prefab);
        box.transform.localPosition = new Vector3(0, -1.5f, 0);
        box.AddComponent<SpriteRenderer>();
        package.boxJoint = box.AddComponent<HingeJoint2D>();
        box.AddComponent<MysteriousPackageBox>();
        package.boxAnchor = box.transform;

        scene.packageBase = new GameObject("MysteriousPackageBase").AddComponent<MysteriousPackageBase>();
        scene.packageBase.package_prefab = prefab;

        var popupRoot = new GameObject("MysteriousPackagePopup");
        scene.popup = popupRoot.AddComponent<MysteriousPackagePopup>();
        var panel = Child("Panel", popupRoot);
        scene.popup.popup = panel.AddComponent<CanvasGroup>();
        scene.popup.label = Child("Earnings", panel).AddComponent<TextMeshProUGUI>();
        scene.popup.package = Child("Package", panel).AddComponent<SkeletonAnimation>();
        var button = Child("Collect", panel);
        scene.popup.collectButton = button.AddComponent<Button>();
        scene.popup.collectButton.image = button.AddComponent<Image>();
        scene.popup.availableColor = new Color(0.3f, 0.8f, 0.3f);
        scene.popup.notAvailableColor = new Color(0.5f, 0.5f, 0.5f);

        var pickerRoot = new GameObject("PlanterColorPicker");
        scene.picker = pickerRoot.AddComponent<PlanterColorPicker>();
        var pickerPanel = Child("Panel", pickerRoot);
        scene.picker.popup = pickerPanel.AddComponent<CanvasGroup>();
        scene.picker.colorSetter1 = Child("Marker1", pickerPanel);
        scene.picker.colorSetter2 = Child("Marker2", pickerPanel);
        scene.picker.colorSetter3 = Child("Marker3", pickerPanel);
        scene.picker.colorSetter4 = Child("Marker4", pickerPanel);

        var planterColors = new[] { new Color(0.6f, 0.4f, 0.2f), new Color(1, 0.3f, 0.3f), new Color(0.3f, 0.6f, 1), new Color(1, 0.9f, 0.3f), new Color(0.7f, 0.4f, 1) };
        Main.plantDatas = new List<PlantData>();
        for (int i = 0; i < scene.plants.Length; i++)
        {
            var root = new GameObject("Plant" + i);
            root.transform.position = new Vector3(i * 3, 0, 0);
            var plant = scene.plants[i] = root.AddComponent<Plant>();
            plant.levelLabel = Child("Level", root).AddComponent<TextMeshProUGUI>();
            plant.planter = Child("Planter", root).AddComponent<SpriteRenderer>();
            plant.planterColors = planterColors;
            plant.planter.color = planterColors[0];
            int level = 10 + 25 * i;
            plant.data = new PlantData { index = i, place = i, level = level, planted = true, plant = plant, info = new PlantInfo { listIndex = i } };
            plant.data.value = PlantData.GetValue(i, level);
            plant.levelLabel.text = level.ToString();
            Main.plantDatas.Add(plant.data);
        }
        return scene;
    }
}

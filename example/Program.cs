// The start: plays Unity's part for the game's scripts. It hands the A/B config to ABTests.Init,
// builds the scene, then reads one command a line from standard input (see README.md) and runs
// the frames: about 60 a second in real time while a wait lasts, one after every other command.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

const float frameTime = 1 / 60f;
bool paused = false;
ABTests.Init(File.ReadAllText(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "ab_tests.json")));
var scene = GameScene.Build();
Engine.Frame(frameTime);
PrintStatus();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    if (words[0] == "quit") break;
    string error = Run(words);
    if (error != null) Console.WriteLine(error);
    else if (words[0] != "wait" && !paused) Engine.Frame(frameTime);
    PrintStatus();
}

// Does what one command says; returns what was wrong with it, or null.
string Run(string[] words)
{
    string arg = words.Length > 1 ? words[1] : "";
    bool hasNumber = int.TryParse(arg, out int n);
    var package = scene.packageBase.package;
    switch (words[0])
    {
        case "wait":
            if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) break;
            // While the game is paused no frames run, as when it is in the background.
            var clock = Stopwatch.StartNew();
            for (int i = 1; i <= seconds / frameTime; i++)
            {
                if (!paused) Engine.Frame(frameTime);
                int ahead = (int)(i * frameTime * 1000 - clock.ElapsedMilliseconds);
                if (ahead > 0) Thread.Sleep(ahead);
            }
            return null;
        case "tap":
            if (arg != "parachute" && arg != "box") break;
            if (package == null) return "there is no package to tap";
            Engine.Tap(arg == "box" ? package.boxAnchor.gameObject : package.parachute.gameObject);
            return null;
        case "collect":
            scene.popup.Collect();
            return null;
        case "collectx2":
            scene.popup.Collectx2();
            return null;
        case "pause":
        case "resume":
            paused = words[0] == "pause";
            Engine.SendPause(paused);
            return null;
        case "plant":
        case "upgrade":
            if (!hasNumber || n < 0 || n >= scene.plants.Length) return "there is no plant " + arg;
            if (words[0] == "plant") scene.picker.ShowAtPlant(scene.plants[n]);
            else scene.plants[n].data.IncreaseLevel();
            return null;
        case "color":
            if (!scene.picker.popup.gameObject.activeSelf) return "the colour picker is not shown";
            if (!hasNumber || n < 0 || n > 4) return "there is no colour " + arg;
            scene.picker.SelectColor(n);
            return null;
        case "state":
            return null;
    }
    return "unknown command: " + line;
}

void PrintStatus()
{
    var p = scene.packageBase.package;
    string package = p == null ? "none" : $"height {p.transform.localPosition.y:0.00}, falling {-p.rigid.velocity.y:0.00}, parachute {(p.parachute.enabled ? "on" : "off")}";
    var popup = scene.popup;
    string popupState = !popup.popup.gameObject.activeSelf ? "hidden"
        : $"shown \"{popup.label.text}\", button {(popup.collectButton.image.color == popup.availableColor ? "available" : "grey")}";
    var picker = scene.picker;
    var markers = new[] { picker.colorSetter1, picker.colorSetter2, picker.colorSetter3, picker.colorSetter4 };
    int marker = Array.FindIndex(markers, m => m.activeSelf) + 1;
    string pickerState = !picker.popup.gameObject.activeSelf ? "hidden"
        : $"at plant {Array.IndexOf(scene.plants, picker.plant)}, marker {(marker == 0 ? "none" : marker)}";
    Console.WriteLine($"bubbles {Main.bubbles.ToCurrency()} | package {package} | popup {popupState} | picker {pickerState}");
    Console.WriteLine("plants " + string.Join("; ", scene.plants.Select((plant, i) =>
        $"{i}: level {plant.data.level}, value {plant.data.value}, price {PlantData.GetPrice(plant.data.info.listIndex, plant.data.level)}, colour {plant.data.planterColor}")));
}

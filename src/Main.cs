using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public class Main : MonoBehaviour
{
    public static double bubbles;

    public static List<PlantData> plantDatas = new List<PlantData>();

    /// <summary>
    /// The best level value: the highest value among the plants, 0 with none.
    /// </summary>
    public static double levelValueMax
    {
        get { return plantDatas.Count == 0 ? 0 : plantDatas.Max(p => p.value); }
    }

    /// <summary>
    /// Writes the plants as JSON to the game's data folder.
    /// </summary>
    public static void SavePlantDatas()
    {
        File.WriteAllText(Path.Combine(Application.persistentDataPath, "plantDatas.json"), JsonConvert.SerializeObject(plantDatas));
    }

    void Update()
    {
        MysteriousPackageBase.Instance.OnUpdate();
    }
}

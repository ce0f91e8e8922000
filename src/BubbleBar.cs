using TMPro;
using UnityEngine;

public class BubbleBar : MonoBehaviour
{
    public static BubbleBar Instance;

    public TextMeshProUGUI label;

    /// <summary>
    /// The count of bubbles shown in the label
    /// </summary>
    public double shown;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        shown = Main.bubbles;
        label.text = shown.ToCurrency();
    }

    public void AddImmediately(double amount)
    {
        shown += amount;
        label.text = shown.ToCurrency();
    }
}

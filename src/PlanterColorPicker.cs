/*
 * A single popup, reached through a static instance, fades in above a chosen plant and highlights
 * one of four color indicators that matches the plant's stored planter color. Choosing the same
 * plant again while it is open hides it. Picking a color applies the index to the current plant.
 */
using UnityEngine;
using DG.Tweening;

public class PlanterColorPicker : MonoBehaviour
{
    public static PlanterColorPicker Instance;

    public CanvasGroup popup;
    public Plant plant;
    public GameObject colorSetter1,colorSetter2,colorSetter3,colorSetter4;
    
    bool isActive;
    
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        popup.gameObject.SetActive(false);
    }

    public void ShowAtPlant(Plant selectedPlant)
    {
        if (!ABTests.planter_color_picker_active)
        {
            return;
        }
        
        // Tapping the plant that is already shown acts as a toggle and closes the popup.
        if (isActive && selectedPlant == plant)
        {
            Hide();
        }
        else
        {
            isActive = true;
            plant = selectedPlant;
            
            // Completing any running fade first lets a pending fade-out finish its deactivation
            // before the next line reactivates the popup.
            popup.DOKill(true);
            popup.gameObject.SetActive(true);
            popup.transform.position = plant.transform.position + Vector3.up * 2.5f;
            popup.alpha = 0;
            popup.DOFade(1, .25f);
            
            SelectColor(plant.data.planterColor);
        }
    }

    public void Hide()
    {
        if (!isActive)
        {
            return;
        }
        
        isActive = false;
        popup.DOKill(true);
        popup.DOFade(0, .25f).OnComplete(()=>popup.gameObject.SetActive(false));
    }

    public void SelectColor(int index)
    {
        colorSetter1.SetActive(false);
        colorSetter2.SetActive(false);
        colorSetter3.SetActive(false);
        colorSetter4.SetActive(false);

        // Indexes outside 1 to 4 leave every indicator off but still reach the plant below.
        switch (index)
        {
            case 1:colorSetter1.SetActive(true);break;
            case 2:colorSetter2.SetActive(true);break;
            case 3:colorSetter3.SetActive(true);break;
            case 4:colorSetter4.SetActive(true);break;
        }
        
        plant.ChangePlanterColor(index);
    }
}

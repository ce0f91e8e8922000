/*
 * Sends a click on the box to the base's HitPackage handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MysteriousPackageBox : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        MysteriousPackageBase.Instance.HitPackage();
    }
}

/*
 * Sends a parachute click to the base, which removes the parachute.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MysteriousPackageParachute : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        MysteriousPackageBase.Instance.HitParachute();
    }
}

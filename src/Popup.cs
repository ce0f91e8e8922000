using DG.Tweening;
using UnityEngine;

public class Popup : MonoBehaviour
{
    public CanvasGroup popup;

    public virtual void Show()
    {
        popup.DOKill(true);
        popup.gameObject.SetActive(true);
        popup.alpha = 0;
        popup.DOFade(1, .25f);
    }

    public virtual void Hide()
    {
        popup.DOKill(true);
        popup.DOFade(0, .25f).OnComplete(() => popup.gameObject.SetActive(false));
    }
}

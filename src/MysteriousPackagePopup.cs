/*
 * Shows a reward popup that pays 15% of Main.levelValueMax, rounded. Show resets the label and
 * button and starts a coroutine that counts the label up; only when that coroutine ends does the
 * button turn to its available color and animating clear. Collect pays earnings at once, while
 * Collectx2 needs a rewarded ad, and its success callback pays three times earnings after 0.8
 * seconds.
 */
using DG.Tweening;
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MysteriousPackagePopup : Popup
{
    /// <summary>
    /// Variable that store object of MysteriousPackagePopup
    /// </summary>
    public static MysteriousPackagePopup Instance;

    /// <summary>
    /// Label of earnings
    /// </summary>
    public TextMeshProUGUI label;

    /// <summary>
    /// Package animation in spine
    /// </summary>
    public Spine.Unity.SkeletonAnimation package;

    public Button collectButton;
    public Color availableColor;
    public Color notAvailableColor;

    /// <summary>
    /// Set in Show and cleared at the end of AnimateEarnings; while true, both collect paths refuse
    /// to pay.
    /// </summary>
    public bool animating;

    public double earnings;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        popup.gameObject.SetActive(false);
    }

    public override void Show()
    {
        // Math.Round uses banker's rounding, e.g. levelValueMax 1000 gives 150 and 83.33 gives 83.
        earnings = Math.Round((Main.levelValueMax * 0.15));
        collectButton.image.color = notAvailableColor;
        animating = true;
        // With no animation state yet, the name is assigned; otherwise track 0 is cleared and
        // restarted.
        if (package.AnimationState == null)
        {
            package.AnimationName = "animation";
        }
        else
        {
            package.AnimationState.ClearTrack(0);
            package.AnimationState.SetAnimation(0, "animation", false);
        }
        label.text = $"<sprite=0> 0";
        StartCoroutine(AnimateEarnings());
        base.Show();
    }

    /// <summary>
    /// Function that set in label into earnings value
    /// </summary>
    public IEnumerator AnimateEarnings()
    {
        yield return new WaitForSeconds(2);
        float time = 1f;
        // Ten loops of 0.15 seconds pulse for 1.5 seconds, outlasting the one-second count.
        label.transform.DOScale(1.2f, 0.15f).SetLoops(10, LoopType.Yoyo);
        // Twenty steps of 0.05 seconds each, e.g. 150 earnings adds 7.5 per step.
        double amount = earnings / 20;
        double total = 0;
        WaitForSeconds wait = new WaitForSeconds(time / 20);
        for (int i = 0; i < 20; i++)
        {
            yield return wait;
            total += amount;
            label.text = $"<sprite=0> " + total.ToCurrency();
        }

        // Shows the exact earnings rather than the summed steps.
        label.text = $"<sprite=0> " + earnings.ToCurrency();
        collectButton.image.color = availableColor;
        animating = false;
    }

    /// <summary>
    /// Function of button Collect
    /// </summary>
    public void Collect()
    {
        if (animating)
        {
            return;
        }
        Hide();
        Main.bubbles += earnings;
        BubbleBar.Instance.AddImmediately(earnings);
        SoundBase.PlayOneShot(SoundBase.Instance.collect);
    }

    /// <summary>
    /// Function of button Collect x2
    /// </summary>
    public void Collectx2()
    {
        if (Ads.CanShowRewarded(AdRewardSource.MysteriousPackage) && !animating)
        {
            Ads.ShowRewarded(new VoidEventHandler(Collectx2Success));
            LogEvents.AdShownRewarded(AdRewardSource.MysteriousPackage);
        }
        else
        {
            SoundBase.PlayOneShot(SoundBase.Instance.error);
            HapticFeedback.DoHaptic(HapticFeedback.NotificationType.Error);
        }
    }

    public void Collectx2Success()
    {
        Hide();
        DOVirtual.DelayedCall(0.8f, () =>
        {
            // For example, 150 earnings adds 450 bubbles.
            Main.bubbles += earnings * 3;
            BubbleBar.Instance.AddImmediately(earnings * 3);
            SoundBase.PlayOneShot(SoundBase.Instance.collect);
        });
    }
}

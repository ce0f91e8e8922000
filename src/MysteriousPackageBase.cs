/*
 * Spawns and runs the falling package. OnUpdate drops a new package as a child once the cooldown
 * since lastTimeDropped has passed, then moves any current package. Activate restarts the timer
 * and reads the cooldown in seconds from ABTests; a value of 0.5 or less turns drops off. When the
 * app resumes, any package is destroyed, and the timer restarts unless ads are showing.
 */
using System;
using UnityEngine;

public class MysteriousPackageBase : MonoBehaviour
{
    public static MysteriousPackageBase Instance;
    public GameObject package_prefab;
    public MysteriousPackage package;
    public TimeSpan timeSpan;
    public DateTime lastTimeDropped;
    public bool isActive;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Activate();
    }

    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            if (!Ads.isShowingAds)
            {
                lastTimeDropped = DateTime.UtcNow;
            }
            if (package != null)
            {
                Destroy(package.gameObject);
            }
        }
    }

    public void Activate()
    {
        lastTimeDropped = DateTime.UtcNow;
        isActive = ABTests.mysterious_package_cooldown > 0.5f;
        // The cooldown is cut to whole seconds, so 90.7 gives a 90-second interval.
        timeSpan = new TimeSpan(0, 0, (int)ABTests.mysterious_package_cooldown);
    }

    public void DropPackage()
    {
        lastTimeDropped = DateTime.UtcNow;
        package = Instantiate(package_prefab, transform).GetComponent<MysteriousPackage>();
        package.transform.localPosition = Vector3.up * UnityEngine.Random.Range(9.5f, 11.5f);
    }

    public void HitPackage()
    {
        DestroyPackage();
        MysteriousPackagePopup.Instance.Show();
        // Restarting the timer here makes the next drop wait a full cooldown, counted from the
        // click.
        Activate();
    }

    public void HitParachute()
    {
        if (package != null)
        {
            package.RemoveParachute();
        }
    }

    public void DestroyPackage()
    {
        if (package != null)
        {
            Destroy(package.gameObject);
        }
    }

    public void OnUpdate()
    {
        if (isActive && (lastTimeDropped + timeSpan) < DateTime.UtcNow)
        {
            DropPackage();
        }
        if (package != null)
        {
            package.UpdatePosition();
        }
    }
}

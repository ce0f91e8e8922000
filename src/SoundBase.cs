using UnityEngine;

public class SoundBase : MonoBehaviour
{
    public static SoundBase Instance;

    public AudioClip collect;
    public AudioClip error;

    void Awake()
    {
        Instance = this;
    }

    public static void PlayOneShot(AudioClip clip)
    {
        Instance.GetComponent<AudioSource>().PlayOneShot(clip);
    }
}

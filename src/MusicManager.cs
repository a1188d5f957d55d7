/*
 * Awake starts the music on the root AudioSource, muted when MusicIsOn is off. Effects play
 * through EffectsSource and only while MusicEffects is on.
 */
using UnityEngine;

/// <summary>
/// Persistent music player; effects play on a second source so muting the music leaves them on.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager Instance;

    public AudioSource EffectsSource;
    public AudioClip[] EffectSounds;
    public AudioClip ClickEffectSound;
    public AudioClip Click2EffectSound;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        AudioSource music = GetComponent<AudioSource>();
        // Muting rather than not calling Play keeps the music running silently.
        music.mute = !LocalSettings.Instance.MusicIsOn;
        music.Play();
    }

    public void PlayOneShot(int index)
    {
        // The index is into EffectSounds; in the prefab 0 is Click, 1 is Click2 and 2 is
        // PlatformTap.
        PlayOneShot(EffectSounds[index]);
    }

    public void PlayOneShot(AudioClip clip)
    {
        // The setting is read on every call, so turning effects off takes hold from the next
        // effect.
        if (LocalSettings.Instance.MusicEffects)
        {
            EffectsSource.PlayOneShot(clip);
        }
    }

    public void PlayClickEffectSound()
    {
        PlayOneShot(ClickEffectSound);
    }

    public void Play2ClickEffectSound()
    {
        PlayOneShot(Click2EffectSound);
    }
}

/*
 * Holds one shared instance with two AudioSources: one for music, whose clip is replaced, and one
 * for sound effects that are played over each other. Other scripts reach it through Instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource musicSource;
    public AudioSource effectsSource;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // A second manager destroys its own GameObject, so the first one stays in Instance.
            Destroy(gameObject);
        }

        if (musicSource == null || effectsSource == null)
        {
            Debug.LogError("AudioSources are not assigned in SoundManager.");
        }
    }

    public void PlayMusic(AudioClip clip, bool loop = true)
    {
        // A null clip leaves the current music unchanged.
        if (clip != null)
        {
            musicSource.clip = clip;
            musicSource.loop = loop;
            musicSource.Play();
        }
    }

    public void StopMusic()
    {
        musicSource.Stop();
    }

    public void SetMusicVolume(float volume)
    {
        // Volumes are clamped to 0–1, so 1.5 becomes 1 and -0.2 becomes 0.
        musicSource.volume = Mathf.Clamp01(volume);
    }

    public void PlayEffect(AudioClip clip)
    {
        if (clip != null)
        {
            // PlayOneShot leaves the source's clip unchanged and lets several effects overlap on
            // one source.
            effectsSource.PlayOneShot(clip);
        }
    }

    public void StopEffects()
    {
        effectsSource.Stop();
    }

    public void SetEffectsVolume(float volume)
    {
        effectsSource.volume = Mathf.Clamp01(volume);
    }
}

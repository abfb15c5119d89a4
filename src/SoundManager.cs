/*
 * Clips are played as one-shots through EffectSound, which does nothing while isEffect is false.
 * Play uses the AudioSource found on this same object in Awake, so that object needs one before it
 * wakes.
 */
using UnityEngine;

/// <summary>
/// The effect clips, played only while effects are on.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public bool isEffect = true;

    public AudioClip Red;
    public AudioClip Yellow;
    public AudioClip Green;
    public AudioClip Blue;
    public AudioClip doubleUnit;
    public AudioClip boss_dead;

    AudioSource _audioSource;

    void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public void EffectSound(AudioSource source, AudioClip clip, float volume)
    {
        if (isEffect)
        {
            source.PlayOneShot(clip, volume);
        }
    }

    public void Play(AudioClip clip, float volume)
    {
        EffectSound(_audioSource, clip, volume);
    }
}

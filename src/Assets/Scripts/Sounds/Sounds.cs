/*
 * Plays sound effects from a clip list through two audio sources, so up to two effects can
 * overlap. One persistent instance is kept across scene loads, and duplicates are destroyed in
 * Awake. PlaySound uses the primary source when it is idle, falls back to the secondary, and drops
 * the request when both are busy.
 */
using UnityEngine;

public class Sounds : MonoBehaviour
{
    public static Sounds instance;
    public AudioClip[] SoundsList;
    public AudioSource Audio;
    public AudioSource SecondaryAudio;

    /// <summary>
    /// Volume the primary source had at startup; it is restored before each clip so that a
    /// per-index override does not carry over to the next sound.
    /// </summary>
    private float CommonSoundLevel;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;

            DontDestroyOnLoad(gameObject);

            CommonSoundLevel = this.Audio.volume;
        }
        else
            DestroyImmediate(gameObject);
    }

    public void PlaySound(int index)
    {
        // Out-of-range indices, including negative ones, are ignored silently.
        if (index >= 0 && index < SoundsList.Length)
        {
            if (Audio.isPlaying == false)
            {
                // The volume is reset first because the overrides below set volume only for some
                // indices; after index 4 plays at 0.25, index 0 would otherwise also play at 0.25.
                Audio.volume = CommonSoundLevel;

                Audio.clip = SoundsList[index];

                if (index == 4)
                {
                    Audio.volume = 0.25f;
                }
                if (index == 6)
                {
                    Audio.volume = 0.1f;
                }
                if (index == 5)
                {
                    Audio.volume = 0.15f;
                }
                if (index == 7)
                {
                    Audio.volume = 0.7f;
                }
                if (index == 12)
                {
                    Audio.volume = 0.05f;
                }
                if (index == 13)
                {
                    Audio.volume = 0.05f;
                }
                Audio.Play();
            }
            else if (SecondaryAudio.isPlaying == false)
            {
                // The secondary source also starts from the primary's startup volume, not its own.
                SecondaryAudio.volume = CommonSoundLevel;

                SecondaryAudio.clip = SoundsList[index];

                if (index == 4)
                {
                    SecondaryAudio.volume = 0.25f;
                }
                if (index == 6)
                {
                    SecondaryAudio.volume = 0.1f;
                }
                if (index == 7)
                {
                    SecondaryAudio.volume = 0.7f;
                }
                if (index == 5)
                {
                    SecondaryAudio.volume = 0.15f;
                }
                if (index == 12)
                {
                    SecondaryAudio.volume = 0.05f;
                }
                if (index == 13)
                {
                    SecondaryAudio.volume = 0.05f;
                }
                SecondaryAudio.Play();
            }
        }
    }
}

/*
 * Passes a sound index to the shared Sounds instance and does nothing when none exists. SoundKeys
 * names some of those indices.
 */
using UnityEngine;

public class SoundConnector : MonoBehaviour
{
    public enum SoundKeys
    {
        Win = 2,
        Lose = 3,
        Die = 9,
        WarningSound = 10,
        Alert = 11
    }

    public void PlaySound(int index)
    {
        if (Sounds.instance != null)
        {
            Sounds.instance.PlaySound(index);
        }
    }
}

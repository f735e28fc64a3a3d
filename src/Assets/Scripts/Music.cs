/*
 * Keeps a single music player alive across scene loads; any later copy is destroyed at once in
 * Awake.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public static Music instance;

    public AudioSource Audio;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;

            DontDestroyOnLoad(gameObject);
        }
        else
            DestroyImmediate(gameObject);
    }
}

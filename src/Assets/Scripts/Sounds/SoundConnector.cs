using UnityEngine;

public class SoundConnector : MonoBehaviour
{
    public void PlaySound(int index)
    {
        if (Sounds.instance != null)
        {
            Sounds.instance.PlaySound(index);
        }
    }
}

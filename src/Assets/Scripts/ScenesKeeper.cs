/*
 * Keeps one persistent object holding scene names set in the Inspector, so other scripts can
 * compare or load scenes without hard-coded strings.
 */
using UnityEngine;

public class ScenesKeeper : MonoBehaviour
{
    public static ScenesKeeper instance;

    public string Start;
    public string Map;
    public string Game;
    public string SkinShop;
    public string PartnerShop;

    private void Awake()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
}

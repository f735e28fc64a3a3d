// Stand-in for the AppAche ads SDK. No ad network here: LoadAd loads and calls onLoad, Show calls
// onClose. It logs what it was asked.
using UnityEngine;

public interface IAppAcheAdsListener
{
    void onClose();
    void onFail();
    void onLoad();
}

public static class AppAcheAds
{
    public static IAppAcheAdsListener Listener;
    public static bool IsLoaded { get; private set; }

    public static void LoadAd(string appId, MonoBehaviour caller)
    {
        IsLoaded = true;
        Listener?.onLoad();
    }

    public static void Show()
    {
        Debug.Log("[AppAche] ad shown");
        IsLoaded = false;
        Listener?.onClose();
    }
}

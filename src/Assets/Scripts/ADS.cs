/*
 * Keeps one ad object alive across scenes. At startup it loads a bottom banner, an interstitial
 * and an AppAcheAds ad, and it routes scene changes through ads. Show and ShowBack store the
 * target in nextScene and then either load it directly or show an ad first. When that ad closes,
 * HandleInterstitialClosed or AppAcheListener.onClose loads nextScene. countADS means an ad can
 * appear only after at least one transition without one, and isGoogleADS lets ShowBack alternate
 * between the two ad sources. A NotShowADS value of 1 in PlayerPrefs blocks the banner and
 * interstitial and makes both Show methods load the scene directly.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public class ADS : MonoBehaviour
{
    public static ADS instance;
    #region ID
    public const string BannerID = "YOUR_ADMOB_BANNER_ID";
    public const string InterstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
    public const string AppacheID = "YOUR_APPACHE_APP_ID";
    #endregion
    /// <summary>
    /// Scene to load once an ad closes. Show and ShowBack set it before any ad is shown, so the
    /// close handlers know where to go.
    /// </summary>
    private static string nextScene = "Start";
    public InterstitialAd interstitial;
    /// <summary>
    /// Counts transitions since the last ad. An ad is shown only while this is above 0, and showing
    /// one resets it to 0.
    /// </summary>
    public static int countADS;
    /// <summary>
    /// Source that ShowBack tries first. It flips only when that preferred source is actually
    /// shown.
    /// </summary>
    public static bool isGoogleADS;
    /// <summary>
    /// Used only to label analytics events as "current_next" scene pairs.
    /// </summary>
    private static string currentScene;

    /// <summary>
    /// The first instance survives scene loads and later duplicates are destroyed, so re-entering
    /// the scene that holds this object doesn't create a second set of ads.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    void Start()
    {
        Debug.Log("Ads start called");
        // Starting at 0 means the first transition never shows an ad.
        countADS = 0;
        isGoogleADS = true;
        RequestBanner();
        RequestInterstitial();
        RequestAppAcheAds();
        AppAcheAds.Listener = new AppAcheListener();
    }
    /// <summary>
    /// Unity calls this after each scene load. The banner is visible only in the skin shop and
    /// partner shop scenes, so ScenesKeeper.instance must already exist.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        if (SceneManager.GetActiveScene().name.Equals(ScenesKeeper.instance.SkinShop))
        {
            ShowBanner();
        }
        else if (SceneManager.GetActiveScene().name.Equals(ScenesKeeper.instance.PartnerShop))
        {
            ShowBanner();
        }
        else
        {
            HideBanner();
        }
    }
    public static BannerView bannerView;
    /// <summary>
    /// Does nothing until RequestBanner has created the view, and never shows the banner once
    /// NotShowADS is 1.
    /// </summary>
    public static void ShowBanner()
    {
        if (bannerView != null)
        {
            if (PlayerPrefs.GetInt(PurchaseProcess.NotShowADS, 0) == 1)
            {
                return;
            }
            bannerView.Show();
        }
    }
    public static void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }
    private void RequestBanner()
    {
        if (PlayerPrefs.GetInt(PurchaseProcess.NotShowADS, 0) == 1)
        {
            return;
        }

        string adUnitId = BannerID;

        // bannerView is static and survives scene loads, so the banner is created and loaded at
        // most once.
        if (bannerView == null)
        {
            bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

            AdRequest request = new AdRequest.Builder().Build();

            bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
            bannerView.LoadAd(request);
        }
        // Hidden right after loading so the banner stays out of view until OnLevelWasLoaded
        // reaches a shop scene.
        HideBanner();
    }
    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Analytics.SendAnalytics("Баннер", "Клик", SceneManager.GetActiveScene().name);
    }
    private void RequestInterstitial()
    {
        if (PlayerPrefs.GetInt(PurchaseProcess.NotShowADS, 0) == 1)
        {
            return;
        }

        string adUnitId = InterstitialID;

        // Each call replaces the field with a fresh interstitial and its own handlers.
        interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();

        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleOnAdLeftApplication;
        interstitial.OnAdOpening += HandleOnAdOpened;
        interstitial.LoadAd(request);
    }


    /// <summary>
    /// Completes the scene change that Show or ShowBack deferred while the ad was on screen.
    /// </summary>
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        SceneManager.LoadScene(nextScene);
    }
    public void HandleOnAdLeftApplication(object sender, EventArgs args)
    {
        Analytics.SendAnalytics("Межстраничка", "Клик", currentScene + "_" + nextScene);
    }
    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Analytics.SendAnalytics("Межстраничка", "Показ", currentScene + "_" + nextScene);
    }
    //Appache
    private void RequestAppAcheAds()
    {
        AppAcheAds.LoadAd(AppacheID, this);
    }

    /// <summary>
    /// onClose finishes the deferred scene load in the same way as HandleInterstitialClosed. Load
    /// and failure notices are ignored.
    /// </summary>
    public class AppAcheListener : IAppAcheAdsListener
    {
        public void onClose()
        {
            SceneManager.LoadScene(nextScene);
        }

        public void onFail()
        {
        }

        public void onLoad()
        {
        }
    }
    public static void Show(string _scene)
    {
        nextScene = _scene;
        currentScene = SceneManager.GetActiveScene().name;
        // This check must come before instance.interstitial is read, because RequestInterstitial
        // leaves interstitial null when the flag was already set at startup.
        if (PlayerPrefs.GetInt(PurchaseProcess.NotShowADS, 0) == 1)
        {
            SceneManager.LoadScene(nextScene);
            return;
        }
        // Example: with countADS at 0, the scene loads directly and countADS becomes 1. On the
        // next call a loaded interstitial is shown, countADS resets to 0, and the scene loads when
        // the ad closes. If the ad is not loaded, countADS keeps growing and the scene loads
        // directly.
        if (instance.interstitial.IsLoaded() && countADS > 0)
        {
            ShowGoogleADS();
            countADS = 0;
        }
        else
        {
            countADS++;
            SceneManager.LoadScene(nextScene);
        }
    }
    static void ShowGoogleADS()
    {

        instance.interstitial.Show();
        // Requests the next interstitial right after showing, so a fresh ad is loading for a later
        // transition.
        instance.RequestInterstitial();
    }
    public static void ShowBack(string _scene)
    {
        nextScene = _scene;
        currentScene = SceneManager.GetActiveScene().name;
        if (PlayerPrefs.GetInt(PurchaseProcess.NotShowADS, 0) == 1)
        {
            SceneManager.LoadScene(nextScene);
            return;
        }
        if (countADS > 0)
        {
            // Example: the flag is true, the interstitial is not loaded and AppAche is loaded.
            // AppAche is shown and countADS resets, but the flag stays true. If neither source is
            // loaded, the scene loads and countADS stays above 0, so the next call tries again.
            if (isGoogleADS)
            {
                if (instance.interstitial.IsLoaded())
                {
                    ShowGoogleADS();
                    countADS = 0;
                    isGoogleADS = !isGoogleADS;
                }
                else if (AppAcheAds.IsLoaded)
                {
                    AppAcheAds.Show();
                    countADS = 0;
                }
                else
                {
                    SceneManager.LoadScene(nextScene);
                }
            }
            else
            {
                if (AppAcheAds.IsLoaded)
                {
                    AppAcheAds.Show();
                    countADS = 0;
                    isGoogleADS = !isGoogleADS;
                }
                else if (instance.interstitial.IsLoaded())
                {
                    ShowGoogleADS();
                    countADS = 0;
                }
                else
                {
                    SceneManager.LoadScene(nextScene);
                }
            }
        }
        else
        {
            SceneManager.LoadScene(nextScene);
            countADS++;
        }
    }
    void OnDestroy()
    {
    }
}

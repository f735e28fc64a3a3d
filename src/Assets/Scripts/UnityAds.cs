/*
 * Shows rewarded video ads and pays the reward picked by AdIndex. ShowAd stores the index, then
 * either plays the video or, in test mode, pays at once. The video's callback pays only when the
 * ad finished. Analytics are sent when an ad is shown and when a reward is paid, and a static
 * counter caps shows at MaxAdCounter.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour
{
    public static UnityAds instance;
    public bool TestMode;
    public static int MaxAdCounter = 5;
    public static int AdCounter;
    public static int AdIndex;
    public static int AdCoins = 150;
    public static int TypeOfBuild;

    /// <summary>
    /// Kept as a single object across scenes; the ad service is initialized once, and only on
    /// platforms that support it.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            string gameId = "YOUR_UNITY_ADS_GAME_ID";
            if (Advertisement.isSupported)
            {
                if (!Advertisement.isInitialized)
                {
                    Advertisement.Initialize(gameId, false);
                }
            }
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    /// <summary>
    /// AdIndex is set before anything else because the result callback and RewardPart read it
    /// later.
    /// </summary>
    public static void ShowAd(int index, Window Window = null)
    {
        if (instance != null)
        {
            UnityAds.AdIndex = index;
            if (!instance.TestMode)
            {


                if (AdCounter < MaxAdCounter)
                {
                    if (Advertisement.IsReady("rewardedVideo"))
                    {
                        var options = new ShowOptions { resultCallback = HandleShowResult };
                        Advertisement.Show("rewardedVideo", options);
                        AnalyticsPack("UnityAds", "Показ");
                        // The counter rises when the ad starts, not when it finishes, so skipped
                        // or failed ads still use up the limit.
                        AdCounter++;
                        if (Window != null)
                        {
                            Window.CloseWindow();
                        }
                    }
                    else
                    {
                        Toast.CallToast(Localizator.GetTextValue("Collection.Loading"));
                    }
                }
                else
                {
                    Toast.CallToast(Localizator.GetTextValue("Collection.Limit"));
                }
                
            }
            else
            {
                RewardPart();
            }
        }

    }
    /// <summary>
    /// Sends an analytics event whose label depends on AdIndex. Indexes 1, 2 and 4 share one label,
    /// and any index outside 0 to 4 sends nothing.
    /// </summary>
    static void AnalyticsPack(string AdType, string AdsState)
    {
        if(AdIndex == 0)
        {
            Analytics.SendAnalytics(AdType, AdsState, "Добавить энергию");
        }
        if (AdIndex == 1)
        {
            Analytics.SendAnalytics(AdType, AdsState, "Добавить деньги");
        }
        if (AdIndex == 2)
        {
            Analytics.SendAnalytics(AdType, AdsState, "Добавить деньги");
        }
        if (AdIndex == 3)
        {
            Analytics.SendAnalytics(AdType, AdsState, "Удвоение");
        }
        if (AdIndex == 4)
        {
            Analytics.SendAnalytics(AdType, AdsState, "Добавить деньги");
        }
    }  
    static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                RewardPart();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
    static System.Action<ShowResult> bv;
    /// <summary>
    /// Index 0 gives 5 energy and takes 1500 s off the recharge timer. Indexes 1, 2 and 4 add
    /// AdCoins (150 by default), and 2 and 4 also notify their shop objects. Index 3 doubles
    /// session money, for example from 120 to 240, and notifies the complete window.
    /// </summary>
    static void RewardPart()
    {
        switch (AdIndex)
        {
            case 0:
                CharacterResources.AddEnergy(5);
                Energy.DecRemainTime(25 * 60);
                break;
            case 1:
                CharacterResources.AddMoney(UnityAds.AdCoins);
                break;
            case 2:
                CharacterResources.AddMoney(UnityAds.AdCoins);
               FindObjectOfType<PartnerShopManager>().ADS_CallBack();
                break;
            case 3:
                GameSystem.SetMoneyInSession(GameSystem.GetMoneyInSession() * 2);
                GameSystem.UpdateMoneyUI();
                FindObjectOfType<CompleteWindow>().CallbackX2();

                break;
            case 4:
                CharacterResources.AddMoney(UnityAds.AdCoins);
                FindObjectOfType<PurchaseProcess>().ADS_CallBack();
                break;
        }
        AnalyticsPack("UnityAds", "Финиш");

    }
}

/*
 * Sets up the start screen. It counts sessions in PlayerPrefs, caps the frame rate at 60, loads
 * energy and money, and marks both shop scenes as opened from here so their Back returns to the
 * start scene. Button handlers open windows or load scenes and play the matching
 * AnimationController animation. Escape quits the application.
 */
using UnityEngine;

public class StartscreenManager : MonoBehaviour
{
    public static int SessionCounter;

    [SerializeField] private AdsIconWindow AdWindow;
    [SerializeField] private SettingsWindow SettingWindow;
    [SerializeField] private EnergyWindow EnergyCoffeWindow;
    [SerializeField] private RateWindow RateWindow;

    [SerializeField] private GameObject Comics;

    public bool TestLaunch;

    void Awake()
    {
        //Session data
        SessionCounter = PlayerPrefs.GetInt("StartscreenManager.SessionCounter", 0);
        SessionCounter++;
        PlayerPrefs.SetInt("StartscreenManager.SessionCounter", SessionCounter);
        //Session data

        Application.targetFrameRate = 60;

        // This runs after the session count is saved, so that key is deleted too, although
        // SessionCounter keeps its in-memory value. It also runs before energy and money load, so
        // they start from their defaults.
        if (TestLaunch)
            PlayerPrefs.DeleteAll();

        CharacterResources.LoadEnergyState();
        CharacterResources.LoadMoneyState();
        SkinShopManager.FromStartscreen = true;
        PartnerShopManager.FromStartscreen = true;

        Analytics.SendAnalytics("Entrance", "Test", "Test");
    }

    void Start()
    {
    }

    public void Settings()
    {
        SettingWindow.OpenWindow();
    }

    public void Play()
    {
        // The comics object is shown only on the first Play. Every later Play loads the map.
        if (PlayerPrefs.GetInt("StartscreenManager.Comics.FirstTime", 0) == 0)
        {
            Comics.SetActive(true);
            PlayerPrefs.SetInt("StartscreenManager.Comics.FirstTime", 1);
        }
        else
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
    }

    public void Rate()
    {
        RateWindow.OpenWindow();
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");

        // Index 1 is the "More Games" animation in AnimationController.
        GetComponent<AnimationController>().PlayAnimation(1);
    }

    public void PartnerShop()
    {
        LoadSceneOverride.LoadScene(ScenesKeeper.instance.PartnerShop);

        GetComponent<AnimationController>().PlayAnimation(3);
    }

    #region Supply
    public void EnergyAds()
    {
        EnergyCoffeWindow.OpenWindow();
    }
    #endregion

    public void SkinShop()
    {
        LoadSceneOverride.LoadScene(ScenesKeeper.instance.SkinShop);

        GetComponent<AnimationController>().PlayAnimation(2);
    }

    public void AdsTV()
    {
        AdWindow.OpenWindow();

        GetComponent<AnimationController>().PlayAnimation(0);
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }
}

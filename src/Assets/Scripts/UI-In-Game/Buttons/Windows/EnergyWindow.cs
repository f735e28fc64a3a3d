/*
 * Opens with the ad button disabled at full energy or in endless mode. In the first session, the
 * first Yes grants 5 energy without an ad and closes. Every later Yes calls UnityAds.ShowAd with
 * index 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyWindow : Window
{
    /// <summary>
    /// Because it is static, the free grant stays used for all window instances until the process
    /// restarts.
    /// </summary>
    private static bool Free = false;

    [SerializeField]
    private GameObject AdsIcon;

    [SerializeField]
    private GameObject FreeText;

    [SerializeField]
    private Button AdButton;

    private void OnEnable()
    {
        if(CharacterResources.GetEnergy() == CharacterResources.MaxEnergy || CharacterResources.EndlessMode)
        {
            AdButton.interactable = false;
        }
        else
        {
            AdButton.interactable = true;
        }

        if (StartscreenManager.SessionCounter == 1 && !Free)
        {
            AdsIcon.SetActive(false);
            FreeText.SetActive(true);
        }
        else
        {
            AdsIcon.SetActive(true);
            FreeText.SetActive(false);
        }
    }

    public override void Yes()
    {
        base.Yes();

        if(StartscreenManager.SessionCounter == 1 && !Free)
        {
            CharacterResources.AddEnergy(5);

            Energy.DecRemainTime(1500f);

            Free = true;

            CloseWindow();
        }
        else
        {
            UnityAds.ShowAd(0, this);
        }
    }
}

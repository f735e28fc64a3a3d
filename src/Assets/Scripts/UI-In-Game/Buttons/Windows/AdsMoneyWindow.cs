/*
 * Shows the localized ad offer with XX replaced by UnityAds.AdCoins and in upper case; Yes calls
 * UnityAds.ShowAd with index 1, passing itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsMoneyWindow : Window
{
    [SerializeField]
    private Text TextUI;

    private void OnEnable()
    {
        TextUI.text = Localizator.GetTextValue("AdsWindow.Money").Replace("XX", UnityAds.AdCoins.ToString()).ToUpper();
    }

    public override void Yes()
    {
        base.Yes();
        UnityAds.ShowAd(1, this);
    }

    public override void No()
    {
        base.No();
    }
}

/*
 * Gates entry to the partner shop on a saved unlock flag. Start reads the flag into the static
 * Open, swaps the lock and partner visuals, and shows the availability window once. The button
 * handler then loads the shop scene or shows an info window.
 */
using UnityEngine;

public class PartnerShopBlockButton : MonoBehaviour
{
    [SerializeField]
    private Window AvailableWindow;
    [SerializeField]
    private Window InfoWindow;
    [SerializeField]
    private GameObject Lock;
    [SerializeField]
    private GameObject Partners;

    public static int Open;
    private void Start()
    {
        Open = PlayerPrefs.GetInt("PartnerShopBlockButton.Open", 0);
        if (Open == 1)
        {
            if (Lock != null)
            {
                Lock.SetActive(false);
            }
            if (Partners != null)
            {
                Partners.SetActive(true);
            }

            // The ShowWindow flag is saved right after opening, so the availability window appears
            // only on the first Start after unlocking.
            if (PlayerPrefs.GetInt("PartnerShopBlockButton.ShowWindow", 0 ) == 0)
            {
                AvailableWindow.OpenWindow();
                PlayerPrefs.SetInt("PartnerShopBlockButton.ShowWindow", 1);
            }

        }
        else
        {
            if (Lock != null)
            {
                Lock.SetActive(true);
            }
        }
    }
    public void OpenPartnerShop()
    {
        if (Open == 1)
        {
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.PartnerShop);
        }
        else
        {
            InfoWindow.OpenWindow();
        }
    }
}

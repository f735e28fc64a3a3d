/*
 * Keeps an inspector-configured list of skins, each with its UI references, cost, and bought and
 * active flags. Awake makes the first instance the static singleton, restores the flags from
 * PlayerPrefs, writes the cost labels and refreshes the check and bought marks. Static accessors
 * let other scripts read skin data through that singleton. ChooseSkin and BuySkin change the list,
 * then refresh the marks and save. Flags are also saved on pause, quit and destroy, under
 * per-index keys that GetActiveSkinIndex reads directly, so it works even when no instance exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinShopManager : MonoBehaviour
{
    public static SkinShopManager instance;

    /// <summary>
    /// This is a value type, so changing a list element means copying it out, editing the copy and
    /// writing it back, as ChooseSkin, BuySkin and LoadSkinsData do.
    /// </summary>
    [System.Serializable]
    public struct SkinParametrs
    {
        public UnityEngine.UI.Button ItemButton;
        public UnityEngine.UI.Image CheckImage;
        public UnityEngine.UI.Image BoughtImage;
        public UnityEngine.UI.Text CostText;

        public Sprite ItemSprite;

        public int Cost;

        public bool Bought;
        public bool Active;
    };

    [Header("Windows")]
    [SerializeField] private Window FirstEnterWindow;
    [SerializeField] public BuyWindow WindowBuy;
    [SerializeField] public AdsMoneyWindow WindowAdsMoney;

    [SerializeField] private List<SkinParametrs> SkinList;

    /// <summary>
    /// Once this key is 1, the first-enter window is no longer opened.
    /// </summary>
    private string FirstEnterSaveKey_IAPSkin = "FirstEnterSaveKey_IAPSkin";

    /// <summary>
    /// StartscreenManager sets this to true. Back uses it to pick between the start scene and the
    /// map scene.
    /// </summary>
    public static bool FromStartscreen;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;

            LoadSkinsData();

            SetCosts();

            Invalidate();

            LetsGetSkinVisible();
        }

        // This check sits outside the singleton branch, so it runs for every instance that wakes.
        if (PlayerPrefs.GetInt(FirstEnterSaveKey_IAPSkin, 0) == 0)
        {
            FirstEnterWindow.OpenWindow();
            PlayerPrefs.SetInt(FirstEnterSaveKey_IAPSkin, 1);
        }
    }

    /// <summary>
    /// Scans the saved skin count and returns the last index whose saved active flag is 1, or 0
    /// when none is set. For example, a saved count of 3 with flags 0,1,0 returns 1.
    /// </summary>
    public static int GetActiveSkinIndex()
    {
        int Index = 0;

        for (int i = 0; i < PlayerPrefs.GetInt("SkinShopManager.Skin.Count", 0); i++)
        {
            if (PlayerPrefs.GetInt("SkinShopManager.Skin.Active." + i, 0) == 1) //Active
                Index = i;
        }

        return Index;
    }

    /// <summary>
    /// With no instance, or with an out-of-range index, this returns a default struct: null UI
    /// references, cost 0, and Bought and Active both false.
    /// </summary>
    public static SkinParametrs GetSkin(int Index)
    {
        if (instance != null)
        {
            if (Index >= 0 && Index < instance.SkinList.Count)
                return instance.SkinList[Index];
            else
                return new SkinParametrs();
        }
        else
            return new SkinParametrs();
    }

    public static Sprite GetItemSprite(int Index)
    {
        if (instance != null)
        {
            Sprite Item = null;

            if (Index >= 0 && Index < instance.SkinList.Count)
                Item = instance.SkinList[Index].ItemSprite;

            return Item;
        }
        else
            return null;
    }

    public static int GetCost(int Index)
    {
        if (instance != null)
        {
            int Cost = 0;

            if (Index >= 0 && Index < instance.SkinList.Count)
                Cost = instance.SkinList[Index].Cost;

            return Cost;
        }
        else
            return 0;
    }

    /// <summary>
    /// CheckActiveSkin runs second and overrides the bought mark, so an active skin shows its check
    /// image and hides its bought image.
    /// </summary>
    void Invalidate()
    {
        CheckAllSkinsOnBought();
        CheckActiveSkin();
    }

    void LetsGetSkinVisible()
    {

    }

    void SetCosts()
    {
        foreach (SkinParametrs item in SkinList)
        {
            if (item.CostText != null)
            {
                item.CostText.text = item.Cost.ToString();
            }
        }
    }

    /// <summary>
    /// Bought skins hide their cost label here, but nothing in this method shows it again.
    /// </summary>
    void CheckAllSkinsOnBought()
    {
        foreach (SkinParametrs item in SkinList)
        {
            if (item.Bought)
            {
                if (item.BoughtImage != null)
                    item.BoughtImage.gameObject.SetActive(true);

                if (item.CostText != null)
                    item.CostText.gameObject.SetActive(false);
            }
            else
            {
                if (item.BoughtImage != null)
                    item.BoughtImage.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Buttons of affordable skins are enabled. Buttons of unaffordable skins are disabled only
    /// when the skin is not bought. For example, with money 50, an unbought skin costing 100 is
    /// disabled, while a bought one is left as it is.
    /// </summary>
    public static void CheckAllSkinsOnMoneyAvailable()
    {
        if (instance != null)
        {
            foreach (SkinParametrs item in instance.SkinList)
            {
                if (item.Cost > CharacterResources.GetMoney())
                {
                    if (!item.Bought)
                    {
                        if (item.ItemButton != null)
                            item.ItemButton.interactable = false;
                    }
                }
                else
                {
                    if (item.ItemButton != null)
                        item.ItemButton.interactable = true;
                }
            }
        }
    }

    void CheckActiveSkin()
    {
        foreach (SkinParametrs item in SkinList)
        {
            if (item.Active)
            {
                if (item.CheckImage != null)
                    item.CheckImage.gameObject.SetActive(true);

                if (item.BoughtImage != null)
                    item.BoughtImage.gameObject.SetActive(false);
            }
            else
            {
                if (item.CheckImage != null)
                    item.CheckImage.gameObject.SetActive(false);

                if (item.Bought)
                {
                    if (item.BoughtImage != null)
                        item.BoughtImage.gameObject.SetActive(true);

                    if (item.CostText != null)
                        item.CostText.gameObject.SetActive(false);
                }
                else
                {
                    if (item.BoughtImage != null)
                        item.BoughtImage.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// An out-of-range or unbought index changes no flags, but the marks are still refreshed and
    /// the data saved. A valid choice leaves exactly one skin active.
    /// </summary>
    public void ChooseSkin(int Index)
    {
        if (Index >= 0 && Index < instance.SkinList.Count)
        {
            if(SkinList[Index].Bought)
            {
                for (int i = 0; i < SkinList.Count; i++)
                {
                    if(Index == i)
                    {
                        SkinParametrs Skin = SkinList[i];
                        Skin.Active = true;
                        SkinList[i] = Skin;
                    }
                    else
                    {
                        SkinParametrs Skin = SkinList[i];
                        Skin.Active = false;
                        SkinList[i] = Skin;
                    }
                }
            }
        }

        Invalidate();

        SaveSkinsData();
    }

    /// <summary>
    /// Index 9 skips the money check, while other skins are bought only when money is at least
    /// their cost. A successful purchase deducts the cost, makes the skin active and scrolls the
    /// swiper to it.
    /// </summary>
    public void BuySkin(int Index)
    {
        if (Index >= 0 && Index < instance.SkinList.Count)
        {
            if (Index != 9) //9 index for UnlockAll
            {
                if (CharacterResources.GetMoney() >= SkinList[Index].Cost)
                {
                    SkinParametrs Skin = SkinList[Index];
                    Skin.Bought = true;
                    SkinList[Index] = Skin;

                    // The cost is read after the write-back, which only changed Bought, so it is
                    // the configured cost.
                    CharacterResources.DecMoney(SkinList[Index].Cost);

                    ChooseSkin(Index);

                    FindObjectOfType<SkinSwiper>().OnClick_MoveWithButton(Index);
                }
            }
            else
            {
                SkinParametrs Skin = SkinList[Index];
                Skin.Bought = true;
                SkinList[Index] = Skin;

                CharacterResources.DecMoney(SkinList[Index].Cost);

                ChooseSkin(Index);

                FindObjectOfType<SkinSwiper>().OnClick_MoveWithButton(Index);
            }
        }

        Invalidate();

        SaveSkinsData();
    }

    //Button OnClick_Back
    public void Back()
    {
        if (FromStartscreen)
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Start);
        else
            LoadSceneOverride.LoadScene(ScenesKeeper.instance.Map);
    }

    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Back();
    }

    /// <summary>
    /// Writes the count and then, for each skin, its active and bought flags as 1 or 0 under keys
    /// suffixed with its list position.
    /// </summary>
    void SaveSkinsData()
    {
        PlayerPrefs.SetInt("SkinShopManager.Skin.Count", SkinList.Count);

        foreach (SkinParametrs item in SkinList)
        {
            PlayerPrefs.SetInt("SkinShopManager.Skin.Active." + SkinList.IndexOf(item), item.Active ? 1 : 0);
            PlayerPrefs.SetInt("SkinShopManager.Skin.Bought." + SkinList.IndexOf(item), item.Bought ? 1 : 0);
        }
    }

    /// <summary>
    /// A static entry point for the index-9 purchase, which does nothing when there is no instance.
    /// </summary>
    public static void BuySuperSkin()
    {
        if(instance != null)
        {
            instance.BuySkin(9);
        }
    }

    /// <summary>
    /// On the first run only the marker key is set, so the inspector's flags stand. Later runs
    /// overwrite both flags from the saved keys, and a missing key reads as 0, which means false.
    /// </summary>
    void LoadSkinsData()
    {
        if (PlayerPrefs.GetInt("SkinShopManager.FirsTimeOpen", 0) == 1)
        {
            for (int i = 0; i < SkinList.Count; i++)
            {
                SkinParametrs Skin = SkinList[i];
                if (PlayerPrefs.GetInt("SkinShopManager.Skin.Active." + i) == 1)
                    Skin.Active = true;
                else
                    Skin.Active = false;

                SkinList[i] = Skin;

                Skin = SkinList[i];
                if (PlayerPrefs.GetInt("SkinShopManager.Skin.Bought." + i) == 1)
                    Skin.Bought = true;
                else
                    Skin.Bought = false;

                SkinList[i] = Skin;
            }
        }
        else //FIRST TIME
        {
            PlayerPrefs.SetInt("SkinShopManager.FirsTimeOpen", 1);
        }
    }

    /// <summary>
    /// Saves only when the app is paused, not when it resumes.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (pause)
            SaveSkinsData();
    }

    void OnApplicationQuit()
    {
        SaveSkinsData();
    }

    void OnDestroy()
    {
        SaveSkinsData();
    }

    //Button Test
    public void Test()
    {
        CharacterResources.AddMoney(100);
    }
}

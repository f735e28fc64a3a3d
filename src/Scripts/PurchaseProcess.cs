/*
 * Runs a shop screen for in-app purchases. One coroutine waits for network access and for
 * PurchaseManager to initialize, then fills the price labels and re-applies the effects of
 * non-consumables already owned. Clicking an item opens a confirmation window, and confirming buys
 * the matching product, with grants made in the static PurchaseManager callbacks. Item index maps
 * to products in a fixed order: 0→NC[0], 1..3→C[0..2], 4→NC[1], 5→NC[2]. That mapping is repeated
 * in three switches and they must stay in step. A second coroutine slides the item strip toward
 * shiftTargetValue, which drags and item clicks change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace PurchaseProcess_Helper
{
    /// <summary>
    /// One entry per shop item, in the index order above. The price label is written at runtime and
    /// read back when the confirmation window is filled.
    /// </summary>
    [Serializable]
    public class ItemInfo
    {
        public string name_LocalizatorKey;
        public Image icon;
        public Text price;
    }
}

public class PurchaseProcess : MonoBehaviour
{
    // Название ключа сохранения будет в дальнейшем спользовать в др. скриптах
    public static readonly string NotShowADS = "NotShowADS";

    #region Покупка

    #region Окно покупки

    [SerializeField] private GameObject WindowBuy;
    [SerializeField] private Text WindowBuy_Name;
    [SerializeField] private Image WindowBuy_Img;
    [SerializeField] private Text WindowBuy_Price;
    [SerializeField] private Text WindowBuy_Description;

    #endregion

    // Массив с информацией о товаре
    [Space(7), SerializeField] private PurchaseProcess_Helper.ItemInfo[] ItemInfo;

    // Элемент выбранный
    int itemInCenter;
    // Элемент для покупки
    int itemForBuy;

    #endregion

    #region Перемещение элементов

    [Space(7), SerializeField] private RectTransform Items;
    [SerializeField] private RectTransform StartPoint;
    [SerializeField] private RectTransform EndPoint;

    /// <summary>
    /// Horizontal mouse travel in screen pixels needed for a release to count as a swipe; travel
    /// equal to or below this is ignored.
    /// </summary>
    [SerializeField] private float dragMinDistance = 70f;
    float dragBeginMousePosX;

    /// <summary>
    /// Fraction of the StartPoint→EndPoint path moved per item; all results are clamped to 0..1.
    /// </summary>
    [SerializeField] private float shiftStep = 0.33f;
    /// <summary>
    /// Target fraction along the path that ItemsShifting eases toward; 0 is StartPoint, 1 is
    /// EndPoint.
    /// </summary>
    float shiftTargetValue;

    #endregion

    #region Кнопки не потребительских товаров

    /// <summary>
    /// Indexed by NC_PRODUCTS position, so it needs at least as many entries as NC_PRODUCTS.
    /// </summary>
    [Space(7), SerializeField] private Button[] NCBtns;

    #endregion

    private void Start()
    {
        // Отображения информации о товаре
        StartCoroutine(nameof(SetProductInfo));

        // Перемещение предметов
        StartCoroutine(nameof(ItemsShifting));

        // These are static events, so OnDestroy removes the same handlers to stop callbacks into a
        // destroyed object.
        PurchaseManager.OnPurchaseConsumable += BuyItemSuccess_C;
        PurchaseManager.OnPurchaseNonConsumable += BuyItemSuccess_NC;
        PurchaseManager.PurchaseFailed += BuyItemFailed;
    }

    private void OnDestroy()
    {
        PurchaseManager.OnPurchaseConsumable -= BuyItemSuccess_C;
        PurchaseManager.OnPurchaseNonConsumable -= BuyItemSuccess_NC;
        PurchaseManager.PurchaseFailed -= BuyItemFailed;
    }

    IEnumerator SetProductInfo()
    {
        // Ждем инициализации магазина
        while (Application.internetReachability == NetworkReachability.NotReachable) { yield return null; }
        while (!PurchaseManager.instance.IsInitialized()) { yield return null; }

        Product[] Products = PurchaseManager.instance.GetProductsAll();

        // Entries past index 5 fall to default and keep whatever price text they had.
        for (int i = 0; i < ItemInfo.Length; i++)
        {
            switch (i)
            {
                case 0:
                    ItemInfo[i].price.text = PurchaseManager.instance.GetProducts_NC()[0].metadata.localizedPriceString;
                    break;
                case 1:
                    ItemInfo[i].price.text = PurchaseManager.instance.GetProducts_C()[0].metadata.localizedPriceString;
                    break;
                case 2:
                    ItemInfo[i].price.text = PurchaseManager.instance.GetProducts_C()[1].metadata.localizedPriceString;
                    break;
                case 3:
                    ItemInfo[i].price.text = PurchaseManager.instance.GetProducts_C()[2].metadata.localizedPriceString;
                    break;
                case 4:
                    ItemInfo[i].price.text = PurchaseManager.instance.GetProducts_NC()[1].metadata.localizedPriceString;
                    break;
                case 5:
                    ItemInfo[i].price.text = PurchaseManager.instance.GetProducts_NC()[2].metadata.localizedPriceString;
                    break;
                default:
                    break;
            }
        }

        // Restores owned non-consumables on every start: it disables their buttons and sets the ad
        // flag again. The 100 coins tied to NC[1] are granted only in BuyItemSuccess_NC, not here.
        for (int i = 0; i < PurchaseManager.instance.NC_PRODUCTS.Length; i++)
        {
            if (PurchaseManager.CheckBuyState(PurchaseManager.instance.NC_PRODUCTS[i]))
            {
                NCBtns[i].interactable = false;

                switch (i)
                {
                    case 0:
                        PlayerPrefs.SetInt(NotShowADS, 1);
                        ADS.HideBanner();
                        break;
                    case 1:
                        PlayerPrefs.SetInt(NotShowADS, 1);
                        ADS.HideBanner();
                        break;
                    case 2:
                        SkinShopManager.BuySuperSkin();
                        CharacterResources.SetEndless();
                        PlayerPrefs.SetInt(NotShowADS, 1);
                        ADS.HideBanner();
                        break;

                    default:
                        break;
                }
            }

        }
    }

    // Нажатие на кнопку конкретного предмета для покупки
    public void onClick_BuyItem(int i)
    {
        // The descriptions below read product metadata, so clicks are ignored until the store is
        // reachable and initialized.
        if (Application.internetReachability == NetworkReachability.NotReachable || !PurchaseManager.instance.IsInitialized()) { return; }

        // Remembered for onClick_YesBuy, which buys whichever item's window was opened last.
        itemForBuy = i;

        //Оформление окна покупки в зависимости от выбранного предмета
        WindowBuy_Name.text = Localizator.GetTextValue(ItemInfo[itemForBuy].name_LocalizatorKey);
        WindowBuy_Img.sprite = ItemInfo[itemForBuy].icon.sprite;
        WindowBuy_Price.text = ItemInfo[itemForBuy].price.text;

        switch (itemForBuy)
        {
            case 0:
                WindowBuy_Description.text = PurchaseManager.instance.GetProducts_NC()[0].metadata.localizedDescription;
                break;
            case 1:
                WindowBuy_Description.text = PurchaseManager.instance.GetProducts_C()[0].metadata.localizedDescription;
                break;
            case 2:
                WindowBuy_Description.text = PurchaseManager.instance.GetProducts_C()[1].metadata.localizedDescription;
                break;
            case 3:
                WindowBuy_Description.text = PurchaseManager.instance.GetProducts_C()[2].metadata.localizedDescription;
                break;
            case 4:
                WindowBuy_Description.text = PurchaseManager.instance.GetProducts_NC()[1].metadata.localizedDescription;
                break;
            case 5:
                WindowBuy_Description.text = PurchaseManager.instance.GetProducts_NC()[2].metadata.localizedDescription;
                break;
            default:
                break;
        }

        WindowBuy.GetComponent<Window>().OpenWindow();//Открытие окна подтверждения покупки

        // Uses the int overload, so the clicked item becomes the centre. For example, i=2 gives
        // target 0.99.
        ChangeShiftTargetValue(i);
    }

    public void onClick_ShowVideo()
    {
        UnityAds.ShowAd(AdPlacement.LoseVideo, null);
    }

    // Покупка после подтверждения
    public void onClick_YesBuy()
    {
        // Same index→product mapping as in SetProductInfo. Indices outside 0..5 buy nothing.
        switch (itemForBuy)
        {
            case 0:
                PurchaseManager.instance.BuyNonConsumable(0);
                break;
            case 1:
                PurchaseManager.instance.BuyConsumable(0);
                break;
            case 2:
                PurchaseManager.instance.BuyConsumable(1);
                break;
            case 3:
                PurchaseManager.instance.BuyConsumable(2);
                break;
            case 4:
                PurchaseManager.instance.BuyNonConsumable(1);
                break;
            case 5:
                PurchaseManager.instance.BuyNonConsumable(2);
                break;
            default:
                break;
        }
    }

    public void ADS_CallBack()
    {
        print("AddCoins");
    }

    void BuyItemSuccess_C(PurchaseEventArgs args)
    {
        print("Success_C: " + args.purchasedProduct.definition.id);

        // Products are matched by id in C_PRODUCTS order, granting 25, 100 or 500 coins. An id
        // that matches none grants nothing.
        if (args.purchasedProduct.definition.id == PurchaseManager.instance.C_PRODUCTS[0])
        {
            CharacterResources.AddMoney(25);
        }
        else if (args.purchasedProduct.definition.id == PurchaseManager.instance.C_PRODUCTS[1])
        {
            CharacterResources.AddMoney(100);
        }
        else if (args.purchasedProduct.definition.id == PurchaseManager.instance.C_PRODUCTS[2])
        {
            CharacterResources.AddMoney(500);
        }
    }

    void BuyItemSuccess_NC(PurchaseEventArgs args)
    {
        print("Success_NC: " + args.purchasedProduct.definition.id);

        // NotShowADS is saved in PlayerPrefs so other scripts can read it. The button is disabled
        // so the same non-consumable cannot be bought again from this screen.
        if (args.purchasedProduct.definition.id == PurchaseManager.instance.NC_PRODUCTS[0])
        {
            PlayerPrefs.SetInt(NotShowADS, 1);
            ADS.HideBanner();
            NCBtns[0].interactable = false;
        }
        else if (args.purchasedProduct.definition.id == PurchaseManager.instance.NC_PRODUCTS[1])
        {
            CharacterResources.AddMoney(100);

            PlayerPrefs.SetInt(NotShowADS, 1);
            ADS.HideBanner();
            NCBtns[1].interactable = false;
        }
        else if (args.purchasedProduct.definition.id == PurchaseManager.instance.NC_PRODUCTS[2])
        {
            SkinShopManager.BuySuperSkin();
            CharacterResources.SetEndless();
            PlayerPrefs.SetInt(NotShowADS, 1);
            ADS.HideBanner();
            NCBtns[2].interactable = false;
        }
    }

    void BuyItemFailed(Product product, PurchaseFailureReason failureReason)
    {
        print("Failed: " + product.definition.id);
    }

    #region Перемещение товаров

    public void OnDrag_Begin()
    {
        // The start x is compared with the release position in OnDrag_End.
        dragBeginMousePosX = Input.mousePosition.x;
    }

    public void OnDrag_End()
    {
        // A release left of the start moves forward one step. For example, start 400 and end 300
        // gives 100 > 70, so the target gains 0.33 and itemInCenter rises by one, clamped to the
        // last item.
        if (Input.mousePosition.x < dragBeginMousePosX)
        {
            if (Mathf.Abs(Input.mousePosition.x - dragBeginMousePosX) > dragMinDistance)
            {
                ChangeShiftTargetValue(shiftStep);
                itemInCenter = Mathf.Clamp(itemInCenter + 1, 0, ItemInfo.Length - 1);
            }
        }

        // A release right of the start moves back one step by the same rule.
        if (Input.mousePosition.x > dragBeginMousePosX)
        {
            if (Mathf.Abs(Input.mousePosition.x - dragBeginMousePosX) > dragMinDistance)
            {
                ChangeShiftTargetValue(-shiftStep);
                itemInCenter = Mathf.Clamp(itemInCenter - 1, 0, ItemInfo.Length - 1);
            }
        }
    }

    /// <summary>
    /// Position is (item+1)*shiftStep, clamped. With 0.33, items 0,1,2 give 0.33, 0.66, 0.99, and
    /// item 3 gives 1.32, clamped to 1.
    /// </summary>
    void ChangeShiftTargetValue(int item)
    {
        float val = 0;

        for (int i = 0; i < item; i++)
        {
            val += shiftStep;
        }
        shiftTargetValue = Mathf.Clamp(val + shiftStep, 0, 1f);

        itemInCenter = item;
    }

    public void OnClick_ShiftTargetIsADS()
    {
        // 0 lies before item 0's position of 0.33 and is reached only through this method or by
        // swiping back.
        shiftTargetValue = 0;
        itemInCenter = 0;
    }

    void ChangeShiftTargetValue(float step)
    {
        // Float overload used by swipes. The clamp stops repeated swipes from pushing past either
        // end point.
        shiftTargetValue = Mathf.Clamp(shiftTargetValue + step, 0, 1f);
    }

    IEnumerator ItemsShifting()
    {
        float speed = 3f;

        while (true)
        {
            // The anchors are read every frame, so moving StartPoint or EndPoint also moves the
            // target.
            Vector3 TargetPoint = Vector3.Lerp(StartPoint.position, EndPoint.position, shiftTargetValue);
            // Each frame closes speed*deltaTime of the remaining gap, about 5% at 60 fps, so
            // motion slows as it nears the target. The loop runs until Unity stops the coroutine.
            Items.position = Vector3.Lerp(Items.position, TargetPoint, speed * Time.deltaTime);

            yield return null;
        }
    }

    #endregion
}

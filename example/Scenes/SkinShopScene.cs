// The SkinShop scene: ten skins (the tenth bought through the store), the skins' carousel, the
// buy and coins-video windows, and the store's six items (PurchaseProcess).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SkinShopManager_Helper;

/// <summary>
/// Builds the SkinShop scene: the skin carousel, the buy and ads-money windows, the back button,
/// and finally the store through Store.
/// </summary>
public static class SkinShopScene
{
    /// <summary>
    /// Cost per skin index 0 to 9. Skins 0 and 9 both cost 0, and skin 9 is the only one built
    /// without a cost label.
    /// </summary>
    private static readonly int[] SkinCosts = { 0, 100, 150, 200, 250, 300, 400, 500, 600, 0 };
    /// <summary>
    /// Keys for the store's six items. Each is used as the label's localization key and the info's
    /// name key, and, prefixed with "Item.", as the icon sprite key.
    /// </summary>
    private static readonly string[] ItemKeys = { "Shop.NoAds", "Shop.Begginer", "Shop.Sheriff", "Shop.Mayor", "Shop.Action", "Shop.VIP" };

    public static void Build()
    {
        Make.Add<Camera>("Main Camera").tag = "MainCamera";
        Transform canvas = Make.Add<Canvas>("Canvas").transform;
        StartScene.MoneyAndEnergy(canvas);

        // The manager receives the skins' shop data, and the swiper receives the carousel and
        // animators; both are filled in the same loop.
        SkinShopManager manager = Make.Add<SkinShopManager>("SkinShopManager", canvas);
        SkinSwiper swiper = Make.Add<SkinSwiper>("SkinSwiper", canvas);
        RectTransform skins = Carousel(swiper.transform, out RectTransform start, out RectTransform end);
        Make.Set(swiper, "Skins", skins);
        Make.Set(swiper, "StartPoint", start);
        Make.Set(swiper, "EndPoint", end);
        Make.Set(swiper, "DefaultSprite", Make.Sprite("SkinFrame"));
        Make.Set(swiper, "ChoosenSprite", Make.Sprite("SkinFrame.Chosen"));
        List<SkinShopManager.SkinParametrs> list = new List<SkinShopManager.SkinParametrs>();
        SkinInfo[] infos = new SkinInfo[SkinCosts.Length];
        // Each pass builds one skin and fills list and infos at the same index, so SkinList[i] and
        // SkinsInfo[i] describe the same skin.
        for (int i = 0; i < SkinCosts.Length; i++)
        {
            GameObject skin = Make.Picture(skins, "Skin" + i, "Carrot.Skin" + i).gameObject;
            // Skins sit 400 apart, from x 0 to 3600.
            skin.transform.localPosition = new Vector3(i * 400, 0, 0);
            // The button is made with no action because its listener, UIShopItem.Open, can only be
            // added once the UIShopItem exists two lines down.
            Button open = Make.Button(skin.transform, "Open", null);
            open.gameObject.AddComponent<Image>().sprite = Make.Sprite("SkinFrame");
            UIShopItem item = open.gameObject.AddComponent<UIShopItem>();
            // Links the button's item to its skin index; for example, the fourth skin's button
            // carries 3.
            item.CurrentItem = i;
            open.onClick.AddListener(item.Open);
            // Only skin 0 starts bought and active. Skin 9's CostText is null, so code reading
            // CostText must allow null for that entry.
            list.Add(new SkinShopManager.SkinParametrs
            {
                ItemButton = open,
                CheckImage = Make.Picture(skin.transform, "Chosen", "Check"),
                BoughtImage = Make.Picture(skin.transform, "Bought", "Bought"),
                CostText = i == 9 ? null : Make.Label(skin.transform, "Cost"),
                ItemSprite = Make.Sprite("Carrot.Skin" + i),
                Cost = SkinCosts[i],
                Bought = i == 0,
                Active = i == 0
            });
            infos[i] = new SkinInfo { _Animator = Make.Animator(skin), MainBtn = open };
        }
        Make.Set(manager, "SkinList", list);
        Make.Set(swiper, "SkinsInfo", infos);

        Window first = Make.Window<Window>(canvas, yes: false, name: "FirstEnterWindow");
        Make.Localized(first.transform, "Text", "Shop.FirstEnterInfo.SkinsIAP");
        Make.Set(manager, "FirstEnterWindow", first);
        BuyWindow buy = Make.Window<BuyWindow>(canvas);
        Make.Localized(buy.transform, "Text", "Shop.BuyItem");
        // This window and the ads-money window below are assigned straight to public fields; the
        // other objects go through Make.Set.
        manager.WindowBuy = buy;
        AdsMoneyWindow adsMoney = Make.Window<AdsMoneyWindow>(canvas);
        Make.Set(adsMoney, "TextUI", Make.Label(adsMoney.transform, "Text"));
        manager.WindowAdsMoney = adsMoney;
        Make.Button(canvas, "Back", manager.Back);

        Store(canvas);
    }

    /// <summary>A carousel's content between its start and end points.</summary>
    public static RectTransform Carousel(Transform parent, out RectTransform start, out RectTransform end)
    {
        // Creates three siblings under parent: the content, which is returned, a start point left
        // at its default position, and an end point at x -1200. The partner shop and Store use it
        // as well.
        RectTransform content = Make.Obj("Content", parent).GetComponent<RectTransform>();
        start = Make.Obj("StartPoint", parent).GetComponent<RectTransform>();
        end = Make.Obj("EndPoint", parent).GetComponent<RectTransform>();
        end.localPosition = new Vector3(-1200, 0, 0);
        return content;
    }

    /// <summary>The store's six items and their confirm window.</summary>
    private static void Store(Transform canvas)
    {
        // The store sits on the same canvas, with its own carousel, six item buttons, two extra
        // buttons and a confirm window.
        PurchaseProcess store = Make.Add<PurchaseProcess>("PurchaseProcess", canvas);
        RectTransform items = Carousel(store.transform, out RectTransform start, out RectTransform end);
        Make.Set(store, "Items", items);
        Make.Set(store, "StartPoint", start);
        Make.Set(store, "EndPoint", end);
        PurchaseProcess_Helper.ItemInfo[] infos = new PurchaseProcess_Helper.ItemInfo[ItemKeys.Length];
        Button[] buttons = new Button[ItemKeys.Length];
        for (int i = 0; i < ItemKeys.Length; i++)
        {
            // A per-iteration copy, so each button's lambda passes its own item index, 0 to 5.
            int index = i;
            buttons[i] = Make.Button(items, "onClick_BuyItem" + i, () => store.onClick_BuyItem(index));
            Make.Localized(buttons[i].transform, "Name", ItemKeys[i]);
            infos[i] = new PurchaseProcess_Helper.ItemInfo
            {
                name_LocalizatorKey = ItemKeys[i],
                icon = Make.Picture(buttons[i].transform, "Icon", "Item." + ItemKeys[i]),
                price = Make.Label(buttons[i].transform, "Price")
            };
        }
        Make.Set(store, "ItemInfo", infos);
        // Buttons 0, 4 and 5, for the items keyed Shop.NoAds, Shop.Action and Shop.VIP, are also
        // listed as NCBtns.
        Make.Set(store, "NCBtns", new[] { buttons[0], buttons[4], buttons[5] });
        Make.Button(store.transform, "onClick_ShowVideo", store.onClick_ShowVideo);
        Make.Button(store.transform, "OnClick_ShiftTargetIsADS", store.OnClick_ShiftTargetIsADS);

        // The confirm window's name, picture, price and description are handed to the store as
        // separate objects; its one button is wired to onClick_YesBuy.
        Window confirm = Make.Window<Window>(canvas, yes: false, name: "PurchaseWindow");
        Make.Button(confirm.transform, "onClick_YesBuy", store.onClick_YesBuy);
        Make.Set(store, "WindowBuy", confirm.gameObject);
        Make.Set(store, "WindowBuy_Name", Make.Label(confirm.transform, "Name"));
        Make.Set(store, "WindowBuy_Img", Make.Add<Image>("Picture", confirm.transform));
        Make.Set(store, "WindowBuy_Price", Make.Label(confirm.transform, "Price"));
        Make.Set(store, "WindowBuy_Description", Make.Label(confirm.transform, "Description"));
    }
}

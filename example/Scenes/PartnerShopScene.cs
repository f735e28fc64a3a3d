// The PartnerShop scene: four partners (Czukini free), their carousel and the hire and coins-video windows.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the PartnerShop scene. A manager with a coin label and a carousel is created first. Each
/// partner gets a price, a button, an animator and a coin icon. Then the first-enter, hire and ads
/// windows are built, with their buttons wired to the manager's handlers.
/// </summary>
public static class PartnerShopScene
{
    /// <summary>
    /// One price per partner, indexed like GameScene.Partners. Its length sets how many partners
    /// are built, so GameScene.Partners needs at least four names.
    /// </summary>
    private static readonly int[] Prices = { 0, 300, 400, 500 };

    public static void Build()
    {
        Make.Add<Camera>("Main Camera").tag = "MainCamera";
        Transform canvas = Make.Add<Canvas>("Canvas").transform;
        PartnerShopManager manager = Make.Add<PartnerShopManager>("PartnerShopManager", canvas);
        Make.Set(manager, "CurrencyTotalCount", Make.Label(canvas, "Coins"));
        RectTransform partners = SkinShopScene.Carousel(manager.transform, out RectTransform start, out RectTransform end);
        Make.Set(manager, "Partners", partners);
        Make.Set(manager, "StartPoint", start);
        Make.Set(manager, "EndPoint", end);
        Make.Set(manager, "DefaultSprite", Make.Sprite("PartnerFrame"));
        Make.Set(manager, "ChoosenSprite", Make.Sprite("PartnerFrame.Chosen"));
        PartnerShopManager_Helper.PartnerInfo[] infos = new PartnerShopManager_Helper.PartnerInfo[Prices.Length];
        for (int i = 0; i < Prices.Length; i++)
        {
            // A for loop's variable is a single variable for the whole loop; this copy gives each
            // button's lambda its own index, 0 to 3.
            int index = i;
            GameObject partner = Make.Picture(partners, GameScene.Partners[i], GameScene.Partners[i]).gameObject;
            // Partners sit 400 apart at x 0, 400, 800 and 1200. 1200 is also the distance of
            // Carousel's end point at -1200.
            partner.transform.localPosition = new Vector3(i * 400, 0, 0);
            Button button = Make.Button(partner.transform, "OnClick_Partner" + i, () => manager.OnClick_Partner(index));
            // The button gets its own Image, plus a Label child whose text is not set here.
            button.gameObject.AddComponent<Image>();
            Make.Label(button.transform, "Label");
            infos[i] = new PartnerShopManager_Helper.PartnerInfo
            {
                price = Prices[i],
                MainBtn = button,
                _Animator = Make.Animator(partner),
                CoinIcon = Make.Picture(button.transform, "Coin", "Coin")
            };
        }
        Make.Set(manager, "PartnersInfo", infos);

        Window first = Make.Window<Window>(canvas, yes: false, name: "FirstEnterWindow");
        Make.Localized(first.transform, "Text", "Shop.FirstEnterInfo.Partners");
        Make.Set(manager, "FirstEnterWindow", first);
        Window hire = Make.Window<Window>(canvas, yes: false, name: "BuyPartnerWindow");
        Make.Localized(hire.transform, "Text", "Boosts.BuyPartner");
        Make.Button(hire.transform, "OnClick_YesBuyPartner", manager.OnClick_YesBuyPartner);
        // The hire window is handed to the manager as a GameObject, not as a Window component; the
        // ads window below is handled the same way.
        Make.Set(manager, "WindowBuyPartner", hire.gameObject);
        AdsMoneyWindow ads = Make.Window<AdsMoneyWindow>(canvas, yes: false);
        Make.Set(ads, "TextUI", Make.Label(ads.transform, "Text"));
        Make.Button(ads.transform, "OnClick_YesShowADS", manager.OnClick_YesShowADS);
        Make.Set(manager, "WindowAds", ads.gameObject);
        Make.Button(canvas, "OnClick_Back", manager.OnClick_Back);
    }
}

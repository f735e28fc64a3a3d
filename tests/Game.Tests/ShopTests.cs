/*
 * Covers the skin shop, the partner shop and the in-app store. Coins are seeded by writing the
 * saved key while the game is closed. Commands are then clicked through the windows, and the tests
 * check the printed UI, the balances and the saved keys. Store purchases are declined unless a
 * product is marked bought through UnityPurchasing. The tests also check what each product grants,
 * and what the restore does when the shop opens.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Writes the saved coin balance directly. It only takes effect when passed as the whileClosed
    /// callback of Restart, so the next launch loads it.
    /// </summary>
    private static void Coins(int money)
    {
        PlayerPrefs.SetInt("CharacterResources._Money", money);
    }

    [Fact]
    public void ASkinIsBoughtWithCoinsChosenAndWornInLevelsAndOnTheStartScreen()
    {
        using (Session game = new Session())
        {
            // Seeds 250 coins so that Skin3 at 200 is affordable.
            game.Restart(() => Coins(250));
            string shop = game.Run("click SkinShop", "wait 0.5", "show");
            Assert.Contains("FirstEnterWindow/Text: text \"Here you can change", shop);
            Assert.Contains("Skin3/Cost: text \"200\"", shop);
            shop = game.Run("click FirstEnterWindow/No", "click Skin3/Open", "click BuyWindow/Yes", "wait 0.2", "show");
            // 250 - 200 = 50. The new skin is chosen at once, and the default Skin0 is shown as
            // bought.
            Assert.Equal(50, CharacterResources.GetMoney());
            Assert.Contains("Skin3/Chosen: image Check", shop);
            Assert.Contains("Skin0/Bought: image Bought", shop);
            // With 50 coins left, opening Skin4 brings up the window that offers coins for an ad
            // instead of a buy window.
            Assert.Contains("AdsMoneyWindow/Text", game.Run("click Skin4/Open", "show"));
            shop = game.Run("click AdsMoneyWindow/No", "click Skin0/Open", "show");
            Assert.Contains("Skin0/Chosen: image Check", shop);
            Assert.Contains("Skin3/Bought: image Bought", shop);
            // Choosing Skin3 again and pressing escape goes back to the start screen, which should
            // show the chosen skin.
            game.Run("click Skin3/Open", "key escape", "wait 0.2");
            Assert.Contains("PlayerSkinActivator/Skin3: image Carrot.Skin3", game.Show());
            // The first-entry hint must appear only on the first visit to the shop.
            Assert.DoesNotContain("FirstEnterWindow", game.Run("click SkinShop", "wait 0.5", "show"));
            game.ToLevel(1);
            // Matches takes a regular expression, so the parentheses of "(Clone)" are escaped.
            Assert.Matches("Carrot\\(Clone\\): sprite Carrot.Skin3", game.Show());
        }
    }

    [Fact]
    public void TheSkinCarouselScrollsAndBackReturnsToTheMapItCameFrom()
    {
        using (Session game = new Session())
        {
            game.ToMap();
            // The carousel is entered from the map here, so Back must return to the map.
            game.Run("click SkinShopScene", "wait 0.5");
            Transform skins = Object.FindObjectOfType<SkinSwiper>().transform.Find("Content");
            float before = skins.position.x;
            game.Run("drag left", "wait 2");
            // The drag must move the carousel content more than 300 units to the left.
            Assert.True(skins.position.x < before - 300, "the carousel moved from " + before + " to " + skins.position.x);
            Assert.Contains("scene Map", game.Run("click Back", "wait 0.2", "show"));
        }
    }

    [Fact]
    public void APartnerIsHiredWithCoinsGivesABoostAndJoinsTheLevels()
    {
        using (Session game = new Session())
        {
            // 450 coins cover Partner2 at 400 and leave 50.
            game.Restart(() => Coins(450));
            string shop = game.Run("click PartnerShop", "wait 0.5", "show");
            Assert.Contains("FirstEnterWindow/Text: text \"In the store, you can choose your partner.", shop);
            Assert.Contains("OnClick_Partner0/Label: text \"Choosen\"", shop);
            Assert.Contains("OnClick_Partner2/Label: text \"400\"", shop);
            shop = game.Run("click FirstEnterWindow/No", "click OnClick_Partner2", "click OnClick_YesBuyPartner", "show");
            Assert.Equal(50, CharacterResources.GetMoney());
            Assert.Contains("OnClick_Partner2/Label: text \"Choosen\"", shop);
            // Hiring Partner2 must also store one boost under the key Boosts.Count.3.
            Assert.Equal(1, PlayerPrefs.GetInt("Boosts.Count.3"));
            Assert.Contains("AdsMoneyWindow/OnClick_YesShowADS", game.Run("click OnClick_Partner3", "show"));
            // The ad reward is 150 coins, so 50 + 150 = 200.
            Assert.Contains("Coins: text \"200\"", game.Run("click OnClick_YesShowADS", "show"));
            Assert.Contains("OnClick_Partner0/Label: text \"Choosen\"", game.Run("click OnClick_Partner0", "show"));
            game.Run("click OnClick_Partner2", "drag left", "wait 1");
            // This shop was entered from the start screen, so Back must land there.
            Assert.Contains("scene Start", game.Run("click OnClick_Back", "wait 0.2", "show"));
            // Level 10 is act (10-1)/5 = 1, index (10-1)%5 = 4, which means Act2, StartLevel 5.
            game.ToLevel(10);
            string level = game.Show();
            Assert.Contains("Partner(Clone): sprite Pepper", level);
            Assert.Contains("UseBoost3/Count: text \"x1\"", level);
        }
    }

    [Fact]
    public void TheStoreDeclinesEveryPurchaseAndGrantsNothing()
    {
        using (Session game = new Session())
        {
            game.Run("click SkinShop", "wait 0.5", "click FirstEnterWindow/No");
            string run = game.Run("click onClick_BuyItem1", "show");
            Assert.Contains("PurchaseWindow/Name: text \"Beginner pack\"", run);
            Assert.Contains("PurchaseWindow/Picture: image Item.Shop.Begginer", run);
            run = game.Run("click onClick_YesBuy", "show");
            // The store reports coins_25 as declined, and no coins are added.
            Assert.Contains("[IAP] purchase of coins_25 asked: declined", run);
            Assert.Contains("Failed: coins_25", run);
            Assert.Equal(0, CharacterResources.GetMoney());
            Assert.Contains("AddCoins", game.Run("click onClick_ShowVideo"));
            // The video grants 150 coins, which is shown by the AddCoins line it prints.
            Assert.Equal(150, CharacterResources.GetMoney());
            run = game.Run("click PurchaseWindow/No", "click Skin9/Open", "click onClick_YesBuy", "show");
            Assert.Contains("Failed: unique_skin", run);
            // A failed unique_skin purchase must not choose Skin9, and its store button stays
            // enabled.
            Assert.DoesNotContain("Skin9/Chosen", run);
            Assert.Contains("onClick_BuyItem5: button on", run);
        }
    }

    [Fact]
    public void WhatABoughtProductGrantsAndTheRestoreWhenTheShopOpens()
    {
        using (Session game = new Session())
        {
            game.Run("click SkinShop", "wait 0.5");
            // Marking products bought with the shop open runs their grants straight away.
            // coins_500 adds 500 to the zero balance.
            UnityPurchasing.MarkBoughtForTest("coins_500");
            Assert.Equal(500, CharacterResources.GetMoney());
            UnityPurchasing.MarkBoughtForTest("unique_skin");
            string run = game.Show();
            Assert.Contains("Skin9/Chosen: image Check", run);
            Assert.Contains("onClick_BuyItem5: button off", run);
            // unique_skin grants Skin9, endless mode and the no-ads flag, and it disables its own
            // store button.
            Assert.True(CharacterResources.EndlessMode);
            Assert.Equal(1, PlayerPrefs.GetInt(PurchaseProcess.NotShowADS));
            UnityPurchasing.MarkBoughtForTest("no_ads");
            // Reopening the shop after no_ads disables the no-ads button, leaves the others
            // enabled, and shows no banner.
            run = game.Run("key escape", "wait 0.2", "click SkinShop", "wait 0.5", "show");
            Assert.Contains("onClick_BuyItem0: button off", run);
            Assert.Contains("onClick_BuyItem4: button on", run);
            Assert.DoesNotContain("banner shown", run);
            // The no-ads flag is cleared while the game is closed, and unique_skin is marked
            // bought again. When the shop opens, the banner first appears, then the restore grants
            // the flag again and hides it.
            game.Restart(() => PlayerPrefs.DeleteKey(PurchaseProcess.NotShowADS));
            UnityPurchasing.MarkBoughtForTest("unique_skin");
            Assert.Matches("banner shown(.|\\n)*banner hidden", game.Run("click SkinShop", "wait 0.5"));
        }
    }
}

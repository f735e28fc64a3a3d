using UnityEngine;
using Xunit;

public class BoostTests
{
    private static System.Action Boosts(int partner, int money, params int[] counts)
    {
        return () =>
        {
            PlayerPrefs.SetInt(PartnerShopManager.Partner_Current_SaveKey, partner);
            PlayerPrefs.SetInt("CharacterResources._Money", money);
            for (int i = 0; i < counts.Length; i++) PlayerPrefs.SetInt("Boosts.Count." + i, counts[i]);
        };
    }

    [Fact]
    public void BackstepUndoesTheLastSwipeForEveryoneWithTheCoinsButNothingBeforeTheFirstMove()
    {
        using (Session game = new Session())
        {
            string start = game.ToLevel(2) + game.Show();
            Assert.Contains("UseBoost0/Count: text \"x1\"", game.Run("click UseBoost0", "wait 1", "show"));
            game.Swipes("right");
            Assert.Equal(100, GameSystem.GetMoneyInSession());
            string run = game.Run("click UseBoost0", "wait 3", "show");
            Assert.Equal(0, GameSystem.GetMoneyInSession());
            Assert.Contains("UseBoost0/Count: text \"x0\"", run);
            Assert.True(System.Text.RegularExpressions.Regex.IsMatch(run, "Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(-1.5, 0.5\\)"), run);
            Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(run, "Coin\\(Clone\\)").Count);

            game.ToLevel(10, Boosts(0, 0, 1, 0));
            Assert.DoesNotContain("HotDog(Clone)", game.Swipes("left"));
            Assert.Matches("HotDog\\(Clone\\): sprite [.a-zA-Z]+ at \\(1.5, 0.5\\)", game.Run("click UseBoost0", "wait 3", "show"));

            game.ToLevel(5, Boosts(0, 0, 1));
            game.Swipes("up", "right");
            Assert.Matches("Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(-1.5, 1\\)", game.Run("click Step1/UseBoost0", "wait 3", "show"));
            Assert.Matches("Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(-1.5, -1\\)", game.Swipes("down"));
        }
    }

    [Fact]
    public void HintReloadsTheLevelAndShowsItsFirstMovesForTenSeconds()
    {
        using (Session game = new Session())
        {
            game.ToLevel(2);
            game.Swipes("down");
            string run = game.Run("click UseBoost1", "wait 0.5", "click SpeechPanel/Close", "wait 0.5", "show");
            Assert.Contains("Hint/HintWindow/Pass1: image Hint.Right", run);
            Assert.Contains("Hint/HintWindow/Pass2: image Hint.Up", run);
            Assert.Matches("Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(-1.5, 0.5\\)", run);
            Assert.DoesNotContain("HintWindow", game.Run("wait 10", "show"));
        }
    }

    [Fact]
    public void StrawberryStunsEveryEnemyForOneMove()
    {
        using (Session game = new Session())
        {
            game.ToLevel(14, Boosts(1, 0, 0, 0, 1));
            string run = game.Run("click UseBoost2", "wait 0.2", "show");
            Assert.Contains("HotDog(Clone)/Stun: sprite Stunned at (0, -1.5)", run);
            Assert.Contains("UseBoost2/Count: text \"x0\"", run);
            run = game.Swipes("left");
            Assert.Matches("HotDog\\(Clone\\): sprite [.a-zA-Z]+ at \\(0, -1.5\\)", run);
            Assert.DoesNotContain("Stun:", run);
            Assert.Matches("HotDog\\(Clone\\): sprite [.a-zA-Z]+ at \\(-2, -1.5\\)", game.Swipes("left"));
        }
    }

    [Fact]
    public void PepperBlastsTheTappedBarrierAndPressingAgainDisarms()
    {
        using (Session game = new Session())
        {
            game.ToLevel(12, Boosts(2, 0, 0, 0, 0, 1));
            string run = game.Run("click UseBoost3", "wait 0.2", "show");
            Assert.Contains("Grid/Barrier(Clone)/Outline: anim Outline", run);
            run = game.Run("click UseBoost3", "wait 0.2", "show");
            Assert.Contains("UseBoost3/Count: text \"x1\"", run);
            Assert.Contains("Grid/Barrier(Clone)/Outline: anim Idle", run);
            run = game.Run("click UseBoost3", "tap 1 1", "wait 0.5", "show");
            Assert.Contains("[sound] Blast", run);
            Assert.DoesNotContain("Grid/Barrier(Clone): sprite", run);
            Assert.Matches("Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(-1.5, -1\\)", game.Swipes("left"));
        }
    }

    [Fact]
    public void BroccoliMovesThePlayerToTheTappedCellBesideHim()
    {
        using (Session game = new Session())
        {
            game.ToLevel(12, Boosts(3, 0, 0, 0, 0, 0, 1));
            Assert.Contains("Grid/Floor(Clone)/Outline: anim Outline", game.Run("click UseBoost4", "wait 0.2", "show"));
            string run = game.Run("tap 1 3", "wait 2", "show");
            Assert.Contains("Grid/Floor(Clone)/Outline: anim Outline", run);
            Assert.Contains("UseBoost4/Icon: image Broccoli.Active", run);
            run = game.Run("tap 3 1", "wait 2", "show");
            Assert.Matches("Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(0.5, -1\\)", run);
            Assert.Contains("UseBoost4/Count: text \"x0\"", run);
        }
    }

    [Fact]
    public void WithNoneLeftABoostIsBoughtForCoinsOrTheCoinsVideoIsOffered()
    {
        using (Session game = new Session())
        {
            game.ToLevel(5, Boosts(0, 200, 0, 0));
            string run = game.Run("click UseBoost0", "show");
            Assert.Contains("BuyBoostWindow/Text: text \"Buy a boost?\"", run);
            run = game.Run("click BuyBoostWindow/Yes", "show");
            Assert.Equal(100, CharacterResources.GetMoney());
            Assert.Contains("UseBoost0/Count: text \"x1\"", run);
            Assert.DoesNotContain("BuyBoostWindow/Yes: button", run);
            run = game.Swipes("up", "right");
            Assert.Contains("LoseWindow/Step1/UseBoost0/Count: text \"x1\"", run);
            Assert.Contains("LoseWindow/Step1/UseBoost1/Cost: text \"150\"", run);
            run = game.Run("click Step1/UseBoost1", "show");
            Assert.Contains("AdsMoneyWindow/Text: text \"WATCH A SHORT VIDEO TO GET 150 COINS?\"", run);
            game.Run("click AdsMoneyWindow/Yes");
            Assert.Equal(250, CharacterResources.GetMoney());
        }
    }

    [Fact]
    public void CountsAreSavedAndTheLevelTwoTutorialGivesABackstepAndAHintOnce()
    {
        using (Session game = new Session())
        {
            string run = game.ToLevel(2) + game.Show();
            Assert.Contains("UseBoost0/Count: text \"x1\"", run);
            Assert.Contains("UseBoost1/Count: text \"x1\"", run);
            game.Run("key escape", "click QuitWindow/Yes", "wait 0.5");
            Assert.Equal(1, PlayerPrefs.GetInt("Boosts.Count.1"));
            run = game.ToLevel(2) + game.Show();
            Assert.Contains("UseBoost1/Count: text \"x1\"", run);
        }
    }
}

using System.Globalization;
using UnityEngine;
using Xunit;

public class EnergyAndAdsTests
{
    [Fact]
    public void EnergyWindowIsFreeInTheFirstSessionThenAVideoAndEnergyComesBackEveryFiveMinutes()
    {
        using (Session game = new Session())
        {
            CharacterResources.DecEnergy(7);
            for (int i = 0; i < 7; i++) Energy.AddRemainTime();
            string run = game.Run("click EnergyAds", "show");
            Assert.Contains("EnergyWindow/FreeText: text \"Free\"", run);
            run = game.Run("click EnergyWindow/Yes", "wait 1", "show");
            Assert.Contains("Energy: text \"8\"", run);
            Assert.Contains("EnergyUI/Timer: text \"09:5", run);
            Assert.Contains("[OneSignal] notification \"I'm rested! Let's play!\"", run);
            Assert.DoesNotContain("[UnityAds] video", run);
            Assert.Contains("Energy: text \"9\"", game.Run("wait 300", "show"));
            game.Restart();
            CharacterResources.DecEnergy(6);
            run = game.Run("click EnergyAds", "click EnergyWindow/Yes", "show");
            Assert.Contains("[UnityAds] video rewardedVideo played", run);
            Assert.Contains("Energy: text \"8\"", run);
            Assert.DoesNotContain("EnergyWindow/Yes: button", run);
        }
    }

    [Fact]
    public void TimeAwayRefillsEnergyAfterARestart()
    {
        using (Session game = new Session())
        {
            CharacterResources.DecEnergy(3);
            for (int i = 0; i < 3; i++) Energy.AddRemainTime();
            game.Run("pause");
            game.Restart(() => PlayerPrefs.SetString("ParametrsForSave.Energy", System.DateTime.Now.AddSeconds(-610).ToString()));
            Assert.Contains("Energy: text \"9\"", game.Show());
            CultureInfo culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("ko-KR");
            game.Restart(() => CultureInfo.CurrentCulture = culture);
            Assert.Contains("Energy: text \"9\"", game.Show());
        }
    }

    [Fact]
    public void TheSixthVideoInASessionIsRefusedWithAToastThatFades()
    {
        using (Session game = new Session())
        {
            game.Restart();
            string run = "";
            for (int i = 0; i < 6; i++)
            {
                CharacterResources.DecEnergy(5);
                run = game.Run("click EnergyAds", "click EnergyWindow/Yes", "show");
            }
            Assert.Contains("ToastCanvas(Clone)/Toast/Message: text \"View limit reached\"", run);
            Assert.Contains("Energy: text \"5\"", run);
            Assert.DoesNotContain("ToastCanvas", game.Run("wait 5", "show"));
        }
    }

    [Fact]
    public void ScenesLoadThroughAnInterstitialWhenTheCounterSaysSoAndBannersShowOnlyInShops()
    {
        using (Session game = new Session())
        {
            ADS.Show("Map");
            Assert.DoesNotContain("interstitial", game.Run("wait 0.1"));
            ADS.Show("Start");
            string run = game.Run("wait 0.1", "show");
            Assert.Contains("[AdMob] interstitial shown", run);
            Assert.Contains("[Firebase] Межстраничка: Показ = Map_Start", run);
            Assert.Contains("scene Start", run);
            ADS.ShowBack("Map");
            Assert.Contains("scene Map", game.Run("wait 0.1", "show"));
            LoadSceneOverride.LoadScene("SkinShop");
            Assert.Contains("[AdMob] banner shown", game.Run("wait 0.1"));
            LoadSceneOverride.LoadScene("Start");
            Assert.Contains("[AdMob] banner hidden", game.Run("wait 0.1"));
        }
    }

    [Fact]
    public void SoundsPlayOnTwoChannelsAndTheKeptObjectsStayOneEach()
    {
        using (Session game = new Session())
        {
            SoundConnector connector = new GameObject("Connector").AddComponent<SoundConnector>();
            connector.PlaySound(7);
            connector.PlaySound(9);
            Assert.Equal(0.7f, Sounds.instance.Audio.volume);
            Assert.Equal(1f, Sounds.instance.SecondaryAudio.volume);
            string run = game.Run("wait 0.1");
            Assert.Contains("[sound] Coin", run);
            Assert.Contains("[sound] Die", run);
            Assert.Contains("[sound] Theme", run);
            connector.PlaySound(10);
            Assert.DoesNotContain("[sound] Evidence", game.Run("wait 0.1"));
            Assert.DoesNotContain("[sound] Theme", game.Run("click Play", "wait 25", "key escape", "wait 0.1"));
            Assert.Single(Object.FindObjectsOfType<Music>());
            Assert.True(Music.instance.Audio.isPlaying);
            Assert.Single(Object.FindObjectsOfType<Sounds>());
        }
    }
}

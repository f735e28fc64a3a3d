/*
 * Covers the start screen: its buttons and windows, the session counter, escape to quit, and the
 * comic shown on the first Play. It also covers the daily reward countdown. The countdown's saved
 * seconds and pause time are rewritten between restarts to check that time is carried over and
 * that the reward opens again at zero.
 */
using UnityEngine;
using Xunit;

public class StartScreenTests
{
    [Fact]
    public void ButtonsOpenTheirWindowsAndPlayOpensTheComicsOnlyTheFirstTime()
    {
        using (Session game = new Session())
        {
            // Play is clicked last, so the opened windows are still listed when the comic appears
            // on the first launch.
            string run = game.Run("click Settings", "click Rate", "click AdsTV", "click More", "click Play", "show");
            Assert.Contains("SettingsWindow/No: button on", run);
            Assert.Contains("RateWindow/No: button on", run);
            Assert.Contains("AdsIconWindow/No: button on", run);
            Assert.Contains("AdsTV: button on, anim ADS", run);
            Assert.Contains("OpenURL https://play.google.com", run);
            Assert.Contains("Comics/Comic1/Page1: image Comics1.Page1", run);
            Assert.Equal(1, PlayerPrefs.GetInt("StartscreenManager.SessionCounter"));
            game.Restart();
            // After a restart the counter is 2 and the comics have been seen, so Play goes
            // straight to the map.
            Assert.Contains("scene Map", game.Run("click Play", "show"));
            Assert.Equal(2, PlayerPrefs.GetInt("StartscreenManager.SessionCounter"));
            game.Restart();
            Assert.Contains("[Application] Quit", game.Run("key escape"));
            Assert.True(Host.Ended);
        }
    }

    [Fact]
    public void ComicsTurnPagesOnTimersOrATapThenTheSecondComicThenTheMap()
    {
        using (Session game = new Session())
        {
            // A tap turns to Page2 at once, but Page3 only comes on the timer, after about 3.2
            // more seconds.
            game.Run("click Play", "click OnClick_NextPageToTrue", "wait 0.3");
            Assert.Contains("Comic1/Page2", game.Show());
            Assert.DoesNotContain("Comic1/Page3", game.Show());
            game.Run("wait 3.2");
            Assert.Contains("Comic1/Page3", game.Show());
            game.Run("wait 5");
            // When Comic2 starts, Comic1 is removed, and after 12 more seconds the map loads.
            Assert.Contains("Comic2/Page1: image Comics2.Page1", game.Show());
            Assert.DoesNotContain("Comic1/", game.Show());
            game.Run("wait 12");
            Assert.Contains("scene Map", game.Show());
        }
    }

    [Fact]
    public void DailyRewardGivesCoinsThenCountsDownADayAcrossRestartsAndOpensAgainAtZero()
    {
        using (Session game = new Session())
        {
            string run = game.Run("click OnClick_GrabReward", "show");
            Assert.Contains("Money: text \"25\"", run);
            Assert.Contains("OnClick_GrabReward: button off", run);
            // Taking the reward disables the button and starts a countdown of one day less a
            // second.
            Assert.Contains("Opened: text \"Opened: 23:59:59\"", run);
            game.Run("wait 2", "pause", "resume");
            game.Restart();
            run = game.Run("wait 1", "show");
            Assert.Contains("Money: text \"25\"", run);
            Assert.Contains("OnClick_GrabReward: button off", run);
            // About 2 to 9 seconds have passed across the pause and the restart, so the countdown
            // reads 23:59:50 to 23:59:57.
            Assert.Matches("Opened: 23:59:5[0-7]\"", run);
            game.Run("wait 100", "pause");
            int seconds = PlayerPrefs.GetInt(DailyReward.SecondsSaveKey);
            string paused = PlayerPrefs.GetString(DailyReward.DateTimeSaveKey);
            // The seconds and time saved at the pause are written back while the game is closed,
            // so the launch starts from them. After about 100 more seconds the countdown reads
            // 23:58:xx.
            game.Restart(() =>
            {
                PlayerPrefs.SetInt(DailyReward.SecondsSaveKey, seconds);
                PlayerPrefs.SetString(DailyReward.DateTimeSaveKey, paused);
            });
            Assert.Matches("Opened: 23:58:[0-9]{2}\"", game.Show());
            // With 2 seconds left, a 3 second wait reopens the reward, and a second claim makes 25
            // + 25 = 50.
            game.Restart(() => PlayerPrefs.SetInt(DailyReward.SecondsSaveKey, 2));
            run = game.Run("wait 3", "show");
            Assert.Contains("OnClick_GrabReward: button on", run);
            Assert.Contains("Money: text \"50\"", game.Run("click OnClick_GrabReward", "show"));
        }
    }
}

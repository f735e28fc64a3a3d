using UnityEngine;
using Xunit;

public class GameWindowsTests
{
    [Fact]
    public void TheWinWindowDoublesTheCoinsByVideoAndNextSpendsEnergyOnTheNextLevel()
    {
        using (Session game = new Session())
        {
            game.ToLevel(2);
            string run = game.Swipes("right", "up") + game.Run("wait 2", "show");
            Assert.Contains("CompleteWindow/Cash: text \"100\"", run);
            run = game.Run("click X2", "wait 2", "show");
            Assert.Contains("[UnityAds] video rewardedVideo played", run);
            Assert.Contains("CompleteWindow/Cash: text \"200\"", run);
            Assert.DoesNotContain("CompleteWindow/X2", run);
            int energy = CharacterResources.GetEnergy();
            run = game.Run("click CompleteWindow/Next", "wait 0.5", "show");
            Assert.Equal(energy - 1, CharacterResources.GetEnergy());
            Assert.Equal(200, CharacterResources.GetMoney());
            Assert.Equal(2, TerrainMatrix.CurrentLevel);
            Assert.Contains("SpeechPanel/Description: text \"This will help us, if we reach a deadlock.\"", run);
        }
    }

    [Fact]
    public void MapAndHomeBankTheCoinsAndTheActsLastLevelSaysComplete()
    {
        using (Session game = new Session())
        {
            game.ToLevel(2);
            game.Swipes("right", "up");
            Assert.Contains("scene Map", game.Run("click CompleteWindow/Map", "wait 0.5", "show"));
            Assert.Equal(100, CharacterResources.GetMoney());
            game.ToLevel(5);
            string run = game.Swipes("right", "up");
            Assert.Contains("CompleteWindow/Next/Label: text \"LOCATION COMPLETE\"", run);
            Assert.Contains("scene Start", game.Run("click CompleteWindow/Home", "wait 0.5", "show"));
            Assert.Equal(1, Tasks.ListNumber);
        }
    }

    [Fact]
    public void AfterLevelFiftyTheEndingComicShowsThenTheMap()
    {
        using (Session game = new Session())
        {
            game.ToLevel(50);
            game.Run("click DialogPanel/Close", "click DialogPanel/Close", "wait 0.5");
            string run = game.Swipes("down", "up", "left");
            Assert.Contains("Final", run);
            Assert.Equal(1, MapOpenSequence.AllSequenceAreOpen);
            run = game.Run("click CompleteWindow/Next", "wait 1", "show");
            Assert.Contains("CompleteWindow/EndComics/Comic1/Page1: image EndComics1.Page1", run);
            Assert.Contains("scene Map", game.Run("wait 12", "show"));
        }
    }

    [Fact]
    public void TheLoseWindowCountsDownThenRepeatSpendsEnergyOrMapAndHomeLeave()
    {
        using (Session game = new Session())
        {
            game.ToLevel(6);
            string run = game.Swipes("right");
            Assert.Contains("LoseWindow/Timer: text \"", run);
            Assert.DoesNotContain("LoseWindow/Step2", run);
            Assert.Equal(0, Time.timeScale);
            run = game.Run("wait 3.5", "show");
            Assert.Contains("LoseWindow/Step2/Repeat: button on", run);
            int energy = CharacterResources.GetEnergy();
            Assert.Contains("SpeechPanel/Description: text \"I have to be careful.", game.Run("click Step2/Repeat", "wait 0.5", "show"));
            Assert.Equal(energy - 1, CharacterResources.GetEnergy());
            game.Run("click SpeechPanel/Close", "wait 0.5");
            game.Swipes("right");
            Assert.Contains("scene Map", game.Run("wait 3.5", "click Step2/Map", "wait 0.5", "show"));
            game.ToLevel(6);
            game.Swipes("right");
            Assert.Contains("scene Start", game.Run("wait 3.5", "click Step2/Home", "wait 0.5", "show"));
        }
    }

    [Fact]
    public void EscapeAsksToQuitAndThePauseButtonPauses()
    {
        using (Session game = new Session())
        {
            game.ToLevel(3);
            string run = game.Run("key escape", "show");
            Assert.Contains("QuitWindow/Yes: button on", run);
            Assert.Equal(0, Time.timeScale);
            run = game.Run("click QuitWindow/Restart", "wait 0.5", "show");
            Assert.Contains("scene Game", run);
            Assert.Contains("SpeechPanel/Description", run);
            Assert.Contains("BoostPanel/HelpArrow: image Arrow", game.Run("click SpeechPanel/Close", "wait 0.5", "show"));
            Assert.Contains("PauseWindow/No: button on", game.Run("click PauseButton/OpenWindow", "show"));
            game.Run("click PauseWindow/No", "key escape");
            Assert.Contains("scene Map", game.Run("click QuitWindow/Yes", "wait 0.5", "show"));
        }
    }

    [Fact]
    public void TheSpeechPausesTheLevelUntilClosedAndTheTutorialsObjectsPulse()
    {
        using (Session game = new Session())
        {
            game.ToMap(() => PlayerPrefs.SetInt("Tasks.ListNumber", 1));
            string run = game.Run("click Act2/OpenTaskStartWindow", "click StartLevel 1", "wait 0.5", "show");
            Assert.Contains("SpeechPanel/Description: text \"I have to be careful. One false step, and I'll fall into a pit.\"", run);
            Assert.Equal(0, Time.timeScale);
            Transform pit = System.Array.Find(Object.FindObjectsOfType<KillTerrain>(), k => true).transform;
            game.Run("wait 0.5");
            Assert.True(pit.localScale.x > 1, "the pit pulses while the speech is read");
            Assert.Equal(1, pit.localScale.z);
            game.Run("click SpeechPanel/Close", "wait 0.5");
            Assert.Equal(1, Time.timeScale);
            Assert.Equal(1, pit.localScale.x);
            Assert.Equal(1, pit.localScale.z);
            run = game.Swipes("down");
            Assert.Contains("[sound] Swipe", run);
        }
    }
}

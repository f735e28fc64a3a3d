using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class LevelTests
{
    [Fact]
    public void LevelOneIsWonBySlidingOutOfTheExitAndTheWinWindowCountsTheCoins()
    {
        using (Session game = new Session())
        {
            string field = game.ToLevel(1) + game.Show();
            Assert.Matches("Carrot\\(Clone\\): sprite Carrot.Skin0[.a-zA-Z]* at \\(-1, -0.5\\)", field);
            Assert.Contains("Grid/Floor(Clone): sprite Exit.Up at (1, 1.5)", field);
            Assert.Contains("Coin(Clone): sprite Coin", field);
            Assert.Equal(7 / (1080f / 1920f) / 2, Camera.main.orthographicSize, 3);
            Assert.Equal(7 / 9f, Object.FindObjectOfType<Background>().transform.localScale.x, 3);
            CameraScale cameraScale = Object.FindObjectOfType<CameraScale>();
            cameraScale.BackgroundScaleType = CameraScale.ResizeType.Vertical;
            Camera.main.transform.position = new Vector3(0, 1, -10);
            cameraScale.ScaleBackgroundWithCameraSize();
            Assert.Equal(2 * Camera.main.orthographicSize / 16, Object.FindObjectOfType<Background>().transform.localScale.y, 3);
            string run = game.Run("swipe right");
            SwipeManager.instance.OnPointerDown(new PointerEventData(null) { position = new Vector2(1000, 960) });
            run += game.Run("wait 3");
            SwipeManager.instance.OnDrag(new PointerEventData(null) { position = new Vector2(1000, 1260) });
            run += game.Run("wait 5", "show");
            Assert.Contains("[sound] Coin", run);
            Assert.Contains("CompleteWindow/Cash: text \"50\"", run);
            Assert.Contains("[sound] Win", run);
            Assert.True(Tasks.instance.TasksGroup[0][0].Complete);
        }
    }

    [Fact]
    public void AHotDogThatMeetsThePlayerKillsHim()
    {
        using (Session game = new Session())
        {
            game.ToLevel(5);
            string run = game.Swipes("up", "right");
            Assert.Contains("[sound] Die", run);
            Assert.Contains("[sound] Lose", run);
            Assert.Contains("LoseWindow/Background", run);
        }
    }

    [Fact]
    public void APitSwallowsThePlayer()
    {
        using (Session game = new Session())
        {
            game.ToLevel(6);
            string run = game.Swipes("right");
            Assert.Matches("Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(0.5, 0.5\\), anim PersonDieAnimation", run);
            Assert.Contains("LoseWindow/Background", run);
        }
    }

    [Fact]
    public void ABoxThePlayerRunsIntoSlidesOn()
    {
        using (Session game = new Session())
        {
            Assert.Contains("Box(Clone): sprite Port.Box at (0, 0)", game.ToLevel(26) + game.Show());
            string run = game.Swipes("right");
            Assert.Contains("Box(Clone): sprite Port.Box at (2, 0)", run);
            Assert.Matches("Carrot\\(Clone\\): sprite [.a-zA-Z0-9]+ at \\(-1, 0\\)", run);
            Assert.Contains("CompleteWindow/Background", game.Swipes("down"));
        }
    }

    [Fact]
    public void AllTheEvidenceMustBeCollectedBeforeLeaving()
    {
        using (Session game = new Session())
        {
            game.ToLevel(16);
            string run = game.Swipes("right", "up");
            Assert.Contains("LoseWindow/CausePanel/Cause: text \"You haven't collected all the evidence\"", run);
            game.ToLevel(16);
            run = game.Swipes("down", "right", "up");
            Assert.Contains("[sound] Evidence", run);
            Assert.Contains("CompleteWindow/Background", run);
        }
    }

    [Fact]
    public void TheInformantOpensTheDialogAndTheWinWindowAfterIt()
    {
        using (Session game = new Session())
        {
            game.ToLevel(8);
            string run = game.Swipes("right", "down");
            Assert.Contains("DialogPanel/Description: text \"Hi, Merry!\"", run);
            Assert.DoesNotContain("CompleteWindow/Background", run);
            for (int i = 0; i < 5; i++) game.Run("click DialogPanel/Close", "wait 0.5");
            Assert.Contains("DialogPanel/Description: text \"Go to Barn, something happened there recently. Hurry up!\"", game.Show());
            Assert.Contains("CompleteWindow/Background", game.Run("click DialogPanel/Close", "wait 0.5", "show"));
        }
    }

    [Fact]
    public void TheTimerLosesTheLevelAtZero()
    {
        using (Session game = new Session())
        {
            Assert.Contains("LevelTimer/TimerPanel/Time: text \"00:30\"", game.ToLevel(11) + game.Show());
            Assert.Contains("LevelTimer/TimerPanel/Time: text \"00:20\"", game.Run("wait 10", "show"));
            Assert.Contains("LoseWindow/Background", game.Run("wait 21", "show"));
        }
    }

    [Fact]
    public void ThePartnerKillsHotDogsAndHotDogsAtTheExitBlockIt()
    {
        using (Session game = new Session())
        {
            game.ToLevel(10);
            string run = game.Swipes("right");
            Assert.DoesNotContain("HotDog(Clone)", run);
            Assert.Contains("CompleteWindow/Background", run);
            game.ToLevel(9);
            run = game.Swipes("right", "down", "left");
            Assert.Matches("HotDog\\(Clone\\): sprite [A-Za-z.]+ at \\(3, -1\\)", run);
        }
    }

    [Fact]
    public void SodaTurnsThePlayerIntoTheHulkWhoKillsHotDogs()
    {
        using (Session game = new Session())
        {
            game.ToLevel(48);
            Assert.Contains("Carrot(Clone): sprite Carrot.Hulk", game.Swipes("right"));
            string run = game.Swipes("down", "right");
            Assert.DoesNotContain("HotDog(Clone)", run);
            Assert.Contains("CompleteWindow/Background", run);
            game.ToLevel(49);
            game.Swipes("down", "left", "down", "right", "up");
            Assert.Contains("LoseWindow/Background", game.Run("wait 3", "show"));
        }
    }
}

public class AllLevelsTests
{
    [Fact]
    public void EveryLevelIsWonByItsHintsMoves()
    {
        using (Session game = new Session())
        {
            for (int level = 1; level <= 50; level++)
            {
                game.ToLevel(level, () => PlayerPrefs.SetInt("CharacterResources._Energy", 10));
                string run = game.Run("click DialogPanel/Close", "click DialogPanel/Close", "wait 0.5");
                foreach (Person.MoveDirection move in LevelsKeeper.GetLevelStructure(level - 1).TurnsInHintPanel)
                    run += game.Run("swipe " + move.ToString().ToLower(), "wait 3");
                for (int i = 0; i < 6; i++) run += game.Run("click DialogPanel/Close", "wait 0.5");
                run += game.Run("click SpeechPanel/Close", "wait 1", "show");
                Assert.True(run.Contains("CompleteWindow/Background"), "level " + level + " is not won by its hint:\n" + run);
                Assert.Contains("[Firebase] Игровой процесс: Уровни = Уровень " + level + " пройден\n", run.Replace("\r", ""));
            }
        }
    }
}

using System.Globalization;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Saves progress as if every act before act is done and the first completedInAct of its five
    /// tasks are done. Progress(2, 2) stores ListNumber 1, all of act 1, and tasks 0 and 1 of act
    /// 2.
    /// </summary>
    private static void Progress(int act, int completedInAct)
    {
        // ListNumber is zero-based, the same as the act index stored by Session.ToLevel.
        PlayerPrefs.SetInt("Tasks.ListNumber", act - 1);
        for (int a = 1; a <= act; a++)
            for (int i = 0; i < 5; i++)
                PlayerPrefs.SetInt("Tasks." + a + ".Complete." + i, a < act || i < completedInAct ? 1 : 0);
    }

    [Fact]
    public void TheHeaderShowsTheActAndTheTutorialFrameShowsOnce()
    {
        using (Session game = new Session())
        {
            string map = game.ToMap(() => Progress(3, 0));
            Assert.Contains("UIHeader/Name: text \"BROCCOLYN\"", map);
            Assert.Contains("UIHeader/Description: text \"Help Carrot to find the Hay-barn\"", map);
            Assert.Contains("UIHeader/TutorFrame: image MapTutorial", map);
            // The frame must stay gone after closing, even after leaving to the start scene and
            // coming back through Play.
            Assert.DoesNotContain("TutorFrame", game.Run("click CloseFrame", "wait 0.5", "show"));
            Assert.DoesNotContain("TutorFrame", game.Run("click PoliceStateScene", "wait 0.1", "click Play", "wait 0.1", "show"));
        }
    }

    [Fact]
    public void OnlyTheActsBuildingOpensItsFiveTasks()
    {
        using (Session game = new Session())
        {
            // Act 2 with two tasks done: only its building is open, and the arrow must point at
            // it.
            string map = game.ToMap(() => Progress(2, 2));
            Assert.Contains("Act2/OpenTaskStartWindow: button on", map);
            Assert.Contains("Act1/OpenTaskStartWindow: button off", map);
            Assert.Contains("HelpArrow/Attention: text \"BAR SHIN\"", map);
            // Gives the arrow time to move to the building before its position is read.
            game.Run("wait 2");
            Vector3 arrow = Object.FindObjectOfType<HelpArrow_v2>().transform.position;
            Vector3 building = System.Array.Find(Object.FindObjectsOfType<UnityEngine.UI.Button>(), b => b.transform.parent.gameObject.name == "Act2").transform.position;
            Assert.True(Vector3.Distance(arrow, building) < 5, "the arrow is at " + arrow + ", the building at " + building);
            string tasks = game.Run("click Act2/OpenTaskStartWindow", "wait 2", "show");
            // Act 2 lists levels 6 to 10, because each act holds five.
            Assert.Contains("Name: text \"Level 6\"", tasks);
            Assert.Contains("Name: text \"Level 10\"", tasks);
            // The two done tasks are ticked and the third is not.
            Assert.Matches("Check: toggle on(.|\\n)*Check: toggle on(.|\\n)*Check: toggle off", tasks);
            // Done tasks replay as "Once more", the next one is "Start", and the ones after it
            // stay locked.
            Assert.Matches("StartLevel: button on\\n.*Label: text \"Once more\"(.|\\n)*StartLevel: button on\\n.*Label: text \"Once more\"(.|\\n)*StartLevel: button on\\n.*Label: text \"Start\"(.|\\n)*StartLevel: button off", tasks);
            // The newline makes this match only a line with nothing after the image name.
            Assert.Contains("CompleteLine: image CompleteLine\n", tasks);
        }
    }

    [Fact]
    public void StartingATaskSpendsEnergyAndLoadsItsLevelButWithoutEnergyOffersSome()
    {
        using (Session game = new Session())
        {
            game.ToMap(() => Progress(1, 2));
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The start runs under a Russian culture. The old culture is put back before the
            // asserts.
            CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
            string run = game.Run("click Act1/OpenTaskStartWindow", "click StartLevel 3", "wait 0.1", "show");
            CultureInfo.CurrentCulture = culture;
            // Either 299 or 300 s is accepted, since the clock may tick between scheduling and
            // printing.
            Assert.Matches("\\[OneSignal\\] notification \"[^\"]*\" in (299|300) s", run);
            Assert.Contains("was not cancelled", run);
            Assert.Contains("scene Game", run);
            // StartLevel 3 is stored as level 2, so CurrentLevel counts from zero.
            Assert.Equal(2, TerrainMatrix.CurrentLevel);
            Assert.Equal(9, CharacterResources.GetEnergy());
            // With no energy, the start is refused: its button is off, the energy window offers
            // more, and the scene stays Map.
            game.ToMap(() => PlayerPrefs.SetInt("CharacterResources._Energy", 0));
            run = game.Run("click Act1/OpenTaskStartWindow", "click StartLevel 1", "wait 0.1", "show");
            Assert.Contains("OpenGameScene: button off", run);
            Assert.Contains("EnergyWindow/Yes: button on", run);
            Assert.Contains("scene Map", run);
        }
    }

    [Fact]
    public void WinningTheActsFifthLevelMovesOnAndIsSaved()
    {
        using (Session game = new Session())
        {
            game.ToMap(() => Progress(1, 4));
            // Completing index 4, the fifth task, of the first group opens act 2. The restart
            // checks that both were saved.
            Tasks.SetComplited(0, 4, true);
            Assert.Contains("Act2/OpenTaskStartWindow: button on", game.Show());
            game.Restart();
            Assert.Equal(1, Tasks.ListNumber);
            Assert.True(Tasks.instance.TasksGroup[0][4].Complete);
        }
    }

    [Fact]
    public void ThePartnerShopOpensAfterLevelTen()
    {
        using (Session game = new Session())
        {
            string map = game.ToMap(() => Progress(2, 0));
            // Progress(2, 0) means five levels are done, fewer than ten, so the shop stays locked.
            Assert.Contains("OpenPartnerShop/Lock", map);
            Assert.Contains("InfoWindow/Text: text \"Will open after passing the 10th level.\"", game.Run("click OpenPartnerShop", "show"));
            map = game.ToMap(() => PlayerPrefs.SetInt("PartnerShopBlockButton.Open", 1));
            Assert.DoesNotContain("OpenPartnerShop/Lock", map);
            // The "now available" window shows on the first map visit after opening and never
            // again.
            Assert.Contains("AvailableWindow/Text", map);
            Assert.DoesNotContain("AvailableWindow/Text", game.ToMap());
            Assert.Contains("scene PartnerShop", game.Run("click OpenPartnerShop", "wait 0.1", "show"));
        }
    }

    [Fact]
    public void AfterLevelFiftyEveryLocationIsOpenAndListsItsActs()
    {
        using (Session game = new Session())
        {
            string map = game.ToMap(() =>
            {
                // Ten acts of five tasks each: all fifty levels done.
                Progress(10, 5);
                PlayerPrefs.SetInt("MapOpenSequencer.AllSequenceAreOpen", 1);
            });
            Assert.DoesNotContain("OpenTaskStartWindow: button off", map);
            Assert.Contains("CongratWindow/No: button on", map);
            string bar = game.Run("click CongratWindow/No", "click Act5/OpenTaskStartWindow", "wait 0.1", "show");
            Assert.Contains("Name: text \"Level 6\"", bar);
            // The closing quote keeps "Level 1" from matching "Level 10".
            Assert.Contains("Name: text \"Level 25\"", bar);
            Assert.DoesNotContain("Name: text \"Level 1\"", bar);
            Assert.DoesNotContain("CompleteLine: image CompleteLine\n", bar);
            // No complete line appears, even after its animation would have finished.
            Assert.DoesNotContain("CompleteLine: image CompleteLine fill", game.Run("wait 7", "show"));
            // The congratulation window shows only once.
            Assert.DoesNotContain("CongratWindow", game.ToMap());
        }
    }

    [Fact]
    public void TheDoorsLoadTheirScenesAndBackGoesToTheStartScreen()
    {
        using (Session game = new Session())
        {
            game.ToMap();
            Assert.Contains("scene SkinShop", game.Run("click SkinShopScene", "wait 0.1", "show"));
            game.ToMap();
            Assert.Contains("scene Start", game.Run("click PoliceStateScene", "wait 0.1", "show"));
            game.Run("click Play", "wait 0.1");
            // The Back button and the escape key both lead to the start screen.
            Assert.Contains("scene Start", game.Run("click Back", "wait 0.1", "show"));
            game.Run("click Play", "wait 0.1");
            Assert.Contains("scene Start", game.Run("key escape", "wait 0.1", "show"));
        }
    }
}
